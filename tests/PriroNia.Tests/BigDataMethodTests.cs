/*
 * Checks the events that BigDataMethod sends by reading them back from BigDataSdk.txt, one
 * tab-separated line per event in the order of LM_TrackEvent's arguments, with a key and value at
 * the end when a pair is sent.
 */
using System;
using System.IO;
using System.Threading;
using Evritra.BigData;
using Xunit;

namespace PriroNia.Tests
{
    public class BigDataMethodTests
    {
        private const string Sent = "BigDataSdk.txt";

        /// <summary>
        /// xUnit builds a new instance for each test, so the file is deleted before each one, and
        /// File.Delete does nothing when it is missing.
        /// </summary>
        public BigDataMethodTests()
        {
            File.Delete(Sent);
        }

        [Fact]
        public void SetSoftwareEvent_Launch_SendsW0000WithTheLowerCasedChannel()
        {
            File.WriteAllText("WrapPlugin.txt", "channel=Web_Download\n");

            BigDataMethod.SetSoftwareEvent_Launch();

            // The channel arrives lower-cased, so Web_Download becomes web_download.
            Assert.Equal(new[] { "Click\tW0000\tWelcomePage\t1\tchannel\tweb_download" }, File.ReadAllLines(Sent));
        }

        [Fact]
        public void SetSoftwareEvent_LaunchA_SendsW000AOnlyForAPreloadChannel()
        {
            File.WriteAllText("WrapPlugin.txt", "channel=Web_Download\n");
            // A channel that is not a preload one sends nothing and returns 0.
            Assert.Equal(0u, BigDataMethod.SetSoftwareEvent_LaunchA());
            Assert.False(File.Exists(Sent));

            File.WriteAllText("WrapPlugin.txt", "channel=PreLoad_Consumer\n");
            BigDataMethod.SetSoftwareEvent_LaunchA();
            // Unlike W0000, this event keeps the channel's case.
            Assert.Equal(new[] { "Click\tW000A\tWelcomePage\t1\tchannel\tPreLoad_Consumer" }, File.ReadAllLines(Sent));
        }

        [Fact]
        public void ClickEventSelectSoftware_SendsWhetherTheSoftwareIsSelected()
        {
            BigDataMethod.ClickEventSelectSoftware("player", true);
            BigDataMethod.ClickEventSelectSoftware("player", false);

            Assert.Equal(new[]
            {
                "Click\tW000C\tWelcomePage\t1\tlogin\tplayer+勾选",
                "Click\tW000C\tWelcomePage\t1\tlogin\tplayer+不勾选"
            }, File.ReadAllLines(Sent));
        }

        [Fact]
        public void BusinessEvent_SendsOnItsOwnThreadWithoutAPair()
        {
            BigDataMethod.businessEvent("W0021");

            // The event is sent on another thread, so the test polls for up to ten seconds before
            // it reads the file.
            DateTime deadline = DateTime.Now.AddSeconds(10);
            while (!File.Exists(Sent) && DateTime.Now < deadline)
            {
                Thread.Sleep(20);
            }
            // With no pair, the line ends after the value.
            Assert.Equal(new[] { "Business\tW0021\tWelcomePage\t1" }, File.ReadAllLines(Sent));
        }
    }
}
