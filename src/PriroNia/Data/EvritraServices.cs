using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using WareHouseMaster.Data;

namespace PriroNia.Data
{
    /// <summary>
    /// The program's door to the client's native plugin; each member is a thin call of an APIWraper
    /// import.
    /// </summary>
    public class EvritraServices
    {
        public static readonly EvritraServices Instance = new EvritraServices();

        private const int BufferLength = 4096;

        /// <summary>
        /// Readies the plugin and points LogHelper at a log file in the plugin's log folder.
        /// </summary>
        public void Init()
        {
            APIWraper.Initialize("PriroNia");
            LogHelper.LogPath = Path.Combine(Read(APIWraper.GetPathForLog), "PriroNia.log");
        }

        public bool AllowPop()
        {
            return APIWraper.IsWelcomeAllowPop();
        }

        /// <summary>
        /// Tells the plugin that the page has been shown.
        /// </summary>
        public int SetShow()
        {
            return APIWraper.WelcomeAllowPopFlag();
        }

        public string GetMachineType()
        {
            return Read(APIWraper.GetMachineType);
        }

        public string GetAppChannel()
        {
            return Read(APIWraper.GetAppChannel);
        }

        public string GetLockedPage()
        {
            return Read(APIWraper.LAV_GetLockedPage);
        }

        /// <summary>
        /// The folder of the privilege pictures, under the install folder; created when missing.
        /// </summary>
        public string GetCachePath()
        {
            string path = Path.Combine(Read(APIWraper.GetInstallPath), "PrivilegeCache");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The privilege list of the cloud config, a JSON array; empty when the config has none.
        /// </summary>
        public List<privigeInfo> GetPrivileges()
        {
            string json = Read((ret, len) => APIWraper.GetConfigByKey("welcome", "privileges", ret, len));
            return JsonConvert.DeserializeObject<List<privigeInfo>>(json) ?? new List<privigeInfo>();
        }

        /// <summary>
        /// Downloads each privilege picture that is not in the cache yet, to the path that
        /// UCPrivileges reads. A failed download is logged and the others go on.
        /// </summary>
        public void DownloadPrivileges()
        {
            string cachePath = GetCachePath();
            using (HttpClient client = new HttpClient())
            {
                foreach (privigeInfo info in GetPrivileges())
                {
                    string file = cachePath + "\\" + info.getshortPicName();
                    if (File.Exists(file))
                    {
                        continue;
                    }
                    try
                    {
                        File.WriteAllBytes(file, client.GetByteArrayAsync(info.pic).GetAwaiter().GetResult());
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("download privilege failed: " + info.pic + " " + ex.Message, null);
                    }
                }
            }
        }

        private static string Read(Func<StringBuilder, int, int> getter)
        {
            StringBuilder ret = new StringBuilder(BufferLength);
            getter(ret, BufferLength);
            return ret.ToString();
        }
    }
}
