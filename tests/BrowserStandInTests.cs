using System;
using System.IO;
using Xunit;

namespace TesterAt.Tests
{
    /// <summary>Firefox, Internet Explorer and Edge drivers, started from the stand-in's launchers.</summary>
    public class BrowserStandInTests
    {
        static readonly string Drivers = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(StandIn.Exe))));

        string Browse(string setUp, string end = "wd.Quit\n")
        {
            TestFolder f = new TestFolder();
            string result = f.Run("browser.vbs", setUp + "wd.NavigateToUrl \"" + WebTests.Page + "\"\nutil.PrintOut wd.GetTitle()\n" + end);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
            return ExtremeTest.PrintValue;
        }

        [Fact]
        public void Firefox()
        {
            Assert.Equal("Login", Browse(
                "wd.InitializeFireFoxOptions\nwd.AddArgument_FireFoxOptions \"-headless\"\nwd.AcceptInsecureCertificates_FireFoxOptions True\n" +
                "wd.InitializeProxy\nwd.SetHTTP_Proxy \"127.0.0.1:9\"\nwd.SetProxy_FireFoxOptions\n" +
                "wd.InitializeFireFoxProfile\nwd.SetPreference_FirefoxProfile \"xt.mark\", \"made by the script\"\n" +
                "wd.InitializeFireFoxDriver \"" + Drivers + "\"\n", ""));
            try
            {
                string profile = (string)((OpenQA.Selenium.Remote.RemoteWebDriver)WDriver.driver).Capabilities.GetCapability("moz:profile");
                Assert.Contains("user_pref(\"xt.mark\", \"made by the script\");", File.ReadAllText(Path.Combine(profile, "user.js")));
            }
            finally
            {
                WDriver.driver.Quit();
            }
        }

        [Fact]
        public void InternetExplorer()
        {
            Assert.Equal("Login", Browse(
                "wd.InitializeInternetExplorerOptions\nwd.IgnoreZoomLevel_InternetExplorerOptions True\nwd.EnsureCleanSession_InternetExplorerOptions True\n" +
                "wd.InitializeInternetExplorerDriver \"" + Drivers + "\"\n"));
        }

        [Fact]
        public void EdgeFromTheFolderOnPath()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Drivers + ":" + path);
            try
            {
                Assert.Equal("Login", Browse("wd.InitializeEdgeOptions\nwd.PageLoadStrategy_EdgeOptions \"Normal\"\nwd.InitializeEdgeDriver\n"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void MissingDriverFolderGivesErrorRow()
        {
            TestFolder f = new TestFolder();
            string result = f.Run("nodriver.vbs", "wd.InitializeFireFoxDriver \"" + Path.Combine(f.Dir, "none") + "\"\nutil.PrintOut \"after\"\n");

            Assert.Equal("Pass:0 ; Fail:1 ; Complete:0", result);
            Assert.Equal("after", ExtremeTest.PrintValue);
            Assert.Contains("<td>InitializeFireFoxDriver</td>", f.Report("nodriver"));
        }
    }
}
