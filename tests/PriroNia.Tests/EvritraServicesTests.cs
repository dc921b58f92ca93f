/*
 * Checks EvritraServices against values from WrapPlugin.txt, and checks DownloadPrivileges against
 * a small HTTP server on the loopback address. DownloadFrom writes a privilege list of three
 * pictures, runs the download and returns the cache folder, while Serve answers requests on a
 * background task until the listener is closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PriroNia.Data;
using Xunit;

namespace PriroNia.Tests
{
    public class EvritraServicesTests
    {
        private static readonly string[] Pictures = { "p0.png", "p1.png", "p2.png" };

        [Fact]
        public void MachineTypeAndChannel_ReadBackAsThePluginGivesThem()
        {
            File.WriteAllText("WrapPlugin.txt", "machinetype=ThinkPad X1 新款\nchannel=Preload_Thinkpad_SMB\n");

            Assert.Equal("ThinkPad X1 新款", EvritraServices.Instance.GetMachineType());
            Assert.Equal("Preload_Thinkpad_SMB", EvritraServices.Instance.GetAppChannel());
        }

        [Fact]
        public void AllowPop_IsFalseOnceSetShowMarkedThePageShown()
        {
            File.WriteAllText("WrapPlugin.txt", "channel=Web\n");

            Assert.True(EvritraServices.Instance.AllowPop());
            EvritraServices.Instance.SetShow();
            Assert.False(EvritraServices.Instance.AllowPop());
        }

        [Fact]
        public void DownloadPrivileges_PutsEachPictureInTheCache()
        {
            string cache = DownloadFrom(Pictures);

            foreach (string picture in Pictures)
            {
                // The server sends each picture's name as its body, so each file's text shows
                // which URL filled it.
                Assert.Equal(picture, File.ReadAllText(cache + "\\" + picture));
            }
        }

        [Fact]
        public void DownloadPrivileges_OnePictureMissing_TheOthersStillArrive()
        {
            string cache = DownloadFrom("p0.png", "p2.png");

            Assert.True(File.Exists(cache + "\\p0.png"));
            // The 404 makes GetByteArrayAsync throw, so p1 is logged and never written, yet p2
            // after it still arrives.
            Assert.False(File.Exists(cache + "\\p1.png"));
            Assert.True(File.Exists(cache + "\\p2.png"));
        }

        /// <summary>
        /// Runs DownloadPrivileges on a list of the three pictures, of which a server on this
        /// machine serves only those named, each with its own name as content.
        /// </summary>
        private static string DownloadFrom(params string[] served)
        {
            // Port 0 lets the system pick a free port, and stopping the probe at once frees that
            // port for HttpListener.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                // GetContext blocks until a request arrives, so Serve runs on its own task.
                Task.Run(() => Serve(listener, served));
                // Each pic URL ends with the picture's name, which getshortPicName turns into the
                // cache file name, so prefix plus p1.png gives p1.png.
                string list = "[" + string.Join(",", Pictures.Select(p =>
                    "{\"des\":\"" + p + "\",\"icon\":\"" + prefix + "icon.png\",\"pic\":\"" + prefix + p + "\"}")) + "]";
                // A new install folder for each call starts with an empty cache, so no picture is
                // skipped as already there.
                string install = Path.GetFullPath("install" + Guid.NewGuid().ToString("N"));
                File.WriteAllText("WrapPlugin.txt", "installpath=" + install + "\nwelcome.privileges=" + list + "\n");

                // The download finishes before the using block disposes the listener, and that
                // disposal ends Serve.
                EvritraServices.Instance.DownloadPrivileges();
            }
            return EvritraServices.Instance.GetCachePath();
        }

        private static void Serve(HttpListener listener, string[] served)
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    // Trimming the slashes leaves the picture's name, so /p1.png gives p1.png.
                    string name = context.Request.Url.AbsolutePath.Trim('/');
                    if (served.Contains(name))
                    {
                        byte[] body = Encoding.UTF8.GetBytes(name);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }
    }
}
