using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TesterAt.Tests
{
    /// <summary>The WebDriver stand-in server, started on a free loopback port.</summary>
    public class StandIn : IDisposable
    {
        public static readonly string Exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WebDriverStandIn/bin/Debug/net48/WebDriverStandIn.exe"));
        public readonly string Url;
        readonly Process server;

        public StandIn()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            server = Process.Start(new ProcessStartInfo("mono", Exe + " --port=" + port) { UseShellExecute = false, RedirectStandardOutput = true });
            server.StandardOutput.ReadLine();
            Url = "http://127.0.0.1:" + port + "/";
        }

        /// <summary>The device state of every session, as JSON.</summary>
        public string State()
        {
            using (WebClient c = new WebClient())
                return c.DownloadString(Url + "standin/state");
        }

        public void Dispose()
        {
            server.Kill();
        }
    }

    public class MobileTests : IClassFixture<StandIn>
    {
        readonly StandIn standIn;
        string result;

        public MobileTests(StandIn standIn)
        {
            this.standIn = standIn;
        }

        string Mobile(string body, TestFolder f = null, string driver = "GetAndroidDriver")
        {
            result = (f ?? new TestFolder()).Run("app.vbs",
                "app.InitializeOptions\napp.SetCapability \"platformName\", \"Android\"\napp.SetCapability \"deviceName\", \"emulator\"\n" +
                "app.SetCapability \"appPackage\", \"com.shop\"\napp.SetCapability \"platformVersion\", \"13\"\napp.SetJavaScriptCapability True\n" +
                "app." + driver + " \"" + standIn.Url + "\"\napp.NavigateToUrl \"" + WebTests.Page + "\"\n" + body + "app.Quit\n");
            return ExtremeTest.PrintValue;
        }

        [Fact]
        public void SessionElementsAndSeleniumDriver()
        {
            TestFolder f = new TestFolder();
            string shot = Path.Combine(f.Dir, "device.png");
            string printed = Mobile(
                "util.PrintOut app.GetPageTitle()\napp.SendKeys \"id::user\", \"Ann\"\napp.Click \"accessibilityid::login\"\n" +
                "util.PrintOut app.GetText(\"id::msg\")\napp.SelectByText \"id::role\", \"Owner\"\n" +
                "app.UseSeleniumDriver\nutil.PrintOut wd.ExecuteScript(\"return document.getElementById('role').value\")\n" +
                "app.ParkDriver1\napp.GetAndroidDriver \"" + standIn.Url + "\"\napp.NavigateToUrl \"file://" + WebTests.Pages + "/frame.html\"\napp.ParkDriver2\n" +
                "app.UnParkDriver1\nutil.PrintOut app.GetPageTitle()\napp.UnParkDriver2\nutil.PrintOut app.GetPageTitle()\napp.Quit\napp.UnParkDriver1\n" +
                "app.GetScreenshot \"" + shot + "\"\nutil.PrintOut app.GetPageURL()\n" +
                "util.PrintOut app.Exist(\"id::login>==>tagname::input,Index::1\") & app.Exist(\"id::agree,Index::0\", 1) & app.GetText(\"id::login>==>css::button\")\n", f);

            Assert.Equal("Login\r\nWelcome Ann\r\no\r\nLogin\r\nFrame\r\n" + WebTests.Page + "\r\nTrueTrueLog in", printed);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
            Assert.True(new FileInfo(shot).Length > 0);
        }

        [Fact]
        public void AppsOnTheDevice()
        {
            string printed = Mobile(
                "app.InstallApp \"/data/apps/notes.apk\"\nutil.PrintOut app.IsAppInstalled(\"notes\") & app.IsAppInstalled(\"com.shop\")\n" +
                "app.RemoveApp \"com.shop\"\nutil.PrintOut app.IsAppInstalled(\"com.shop\")\n" +
                "app.InstallApp \"com.shop.apk\"\napp.CloseApp\napp.LaunchApp\napp.ResetApp\napp.BackgroundApp 0\n" +
                "util.PrintOut app.GetAppStrings(\"en\")\n");

            Assert.Equal("TrueTrue\r\nFalse\r\napp_name=com.shop; language=en", printed);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
            Assert.Contains("\"platformVersion\":\"13\",\"apps\":[\"com.shop\",\"notes\"],\"running\":\"com.shop\"", standIn.State());
            Assert.Contains("\"backgrounded\":1", standIn.State());
        }

        [Fact]
        public void OrientationLocationContextsAndIme()
        {
            string printed = Mobile(
                "app.SetOrientation \"landscape\"\nutil.PrintOut app.GetOrientation()\n" +
                "app.SetLatitude 48.5\napp.SetLongitude 2.25\napp.SetAltitude 35\nutil.PrintOut app.GetLatitude() & \" \" & app.GetLongitude() & \" \" & app.GetAltitude()\n" +
                "util.PrintOut app.GetContextCount() & \" \" & app.GetContext(1)\napp.SetContext \"WEBVIEW_1\"\nutil.PrintOut app.GetCurrentContext()\n" +
                "app.ActivateIMEEngine \"com.example.ime/.KanaIME\"\nutil.PrintOut app.GetIMEActiveEngine() & \" \" & app.IsIMEActive()\n" +
                "app.DeactiveIMEEngine\nutil.PrintOut app.IsIMEActive()\n");

            Assert.Equal("Landscape\r\n48.5 2.25 35\r\n2 WEBVIEW_1\r\nWEBVIEW_1\r\ncom.example.ime/.KanaIME True\r\nFalse", printed);
        }

        [Fact]
        public void KeyboardLockAndKeyEvents()
        {
            Mobile("app.HideKeyboard\napp.LockDevice 0\napp.KeyEvent 66\napp.KeyEvent 4\n");
            string state = standIn.State();

            Assert.Contains("\"keyboardShown\":false,\"locked\":true,\"keys\":[66,4]", state);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
        }

        [Fact]
        public void TouchActionsAndMultiAction()
        {
            string printed = Mobile(
                "app.SendKeys \"id::user\", \"Bo\"\napp.Press_TouchAction \"id::go\", 5, 5\napp.Wait_TouchAction 50\napp.Release_TouchAction\napp.Perform_TouchAction\n" +
                "util.PrintOut app.GetText(\"id::msg\")\napp.Reset_TouchAction\n" +
                "app.LongPress_TouchAction \"id::keys\", 2, 2\napp.MoveTo_TouchAction \"id::agree\", 1, 1\napp.Release_TouchAction\napp.Cancel_TouchAction\napp.Perform_TouchAction\n" +
                "app.Tap_TouchAction \"id::agree\", 2, 2, 1\napp.Perform_TouchAction\nutil.PrintOut app.IsSelected(\"id::agree\")\napp.Reset_TouchAction\n" +
                "app.MoveTo_TouchAction 1, 1\napp.Tap_TouchAction 3, 3\napp.LongPress_TouchAction 4, 4\napp.Press_TouchAction 5, 5\napp.Release_TouchAction\napp.Perform_TouchAction\n" +
                "app.Reset_TouchAction\napp.Press_TouchAction \"id::agree\", 2, 2\napp.Release_TouchAction\napp.PerformMultiAction_TouchAction\n" +
                "util.PrintOut app.IsSelected(\"id::agree\")\n");

            Assert.Equal("Welcome Bo\r\nTrue\r\nFalse", printed);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
        }

        [Fact]
        public void IosDriverAndPredicateLookups()
        {
            string printed = Mobile("util.PrintOut app.GetAttribute(\"predicate::label == 'login'\", \"id\")\n", null, "GetIOSDriver");

            Assert.Equal("go", printed);
        }

        [Fact]
        public void UnknownContextGivesErrorRowAndRunGoesOn()
        {
            TestFolder f = new TestFolder();
            string printed = Mobile("app.SetContext \"WEBVIEW_9\"\nutil.PrintOut app.GetCurrentContext()\n", f);

            Assert.Equal("NATIVE_APP", printed);
            Assert.Equal("Pass:0 ; Fail:1 ; Complete:0", result);
            Assert.Contains("<td>SetContext</td>", f.Report("app"));
        }
    }
}
