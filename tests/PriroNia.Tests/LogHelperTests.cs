using System.IO;
using PriroNia.Data;
using WareHouseMaster.Data;
using Xunit;

// The stand-ins and LogHelper keep their state in files of the current folder and in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriroNia.Tests
{
    public class LogHelperTests
    {
        [Fact]
        public void Init_WriteLogLandsInThePluginLogFolder()
        {
            string folder = Path.GetFullPath("logs");
            Directory.CreateDirectory(folder);
            File.WriteAllText("WrapPlugin.txt", "logpath=" + folder + "\n");

            EvritraServices.Instance.Init();
            LogHelper.WriteLog("is admin:False", null);

            string log = Assert.Single(Directory.GetFiles(folder));
            Assert.Contains("is admin:False", File.ReadAllText(log));
        }

        [Fact]
        public void WriteLog_WithoutLogPath_WritesTheFallbackFile()
        {
            // On Linux both names are relative to the current folder.
            Directory.CreateDirectory("c:\\log");
            File.Delete("c:\\log\\_welcome.txt");
            LogHelper.LogPath = null;

            LogHelper.WriteLog("run over", null);

            Assert.Contains("run over", File.ReadAllText("c:\\log\\_welcome.txt"));
            Directory.Delete("c:\\log");
        }
    }
}
