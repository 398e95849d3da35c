using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TesterAt.Tests
{
    /// <summary>Web pages: scripts drive Debian's chromium through chromedriver.</summary>
    public class WebTests
    {
        public static readonly string Pages = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../web"));
        public static readonly string Page = "file://" + Pages + "/page.html";

        internal const string Chrome =
            "wd.InitializeChromeOptions\n" +
            "wd.AddArgument_ChromeOptions \"--headless\"\n" +
            "wd.AddArgument_ChromeOptions \"--no-sandbox\"\n" +
            "wd.AddArgument_ChromeOptions \"--disable-gpu\"\n" +
            "wd.AddArgument_ChromeOptions \"--disable-background-networking\"\n" +
            "wd.InitializeChromeDriver \"/usr/bin\"\n";

        string result;

        string Web(string body, TestFolder f = null)
        {
            result = (f ?? new TestFolder()).Run("web.vbs", Chrome + "wd.NavigateToUrl \"" + Page + "\"\n" + body + "wd.Quit\n");
            return ExtremeTest.PrintValue;
        }

        [Fact]
        public void ChromeSetUpNavigationAndTimeouts()
        {
            string printed = Web(
                "wd.InitializeProxy\nwd.SetHTTP_Proxy \"127.0.0.1:9\"\nwd.SetProxy_ChromeOptions\n" +
                "wd.SetImplicitWait 1\nwd.SetPageLoadTimeout 30\nwd.SetScriptTimeout 5\n" +
                "wd.NavigateToUrl \"file://" + Pages + "/frame.html\"\nwd.NavigateBack\nutil.PrintOut wd.GetTitle()\n" +
                "wd.NavigateForward\nutil.PrintOut wd.GetURL()\nwd.Refresh\nutil.PrintOut wd.GetDriverProperty(\"title\")\n" +
                "util.PrintOut wd.GetPageSource() <> \"\"\n");

            Assert.Equal("Login\r\nfile://" + Pages + "/frame.html\r\nFrame\r\nTrue", printed);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
        }

        [Fact]
        public void FindAndInteract()
        {
            TestFolder f = new TestFolder();
            string or = f.Write("or.xml", "<Objects><LoginForm>id::login<UserBox>name::user</UserBox></LoginForm></Objects>");
            File.WriteAllText(Path.Combine(f.Dir, "Config.xml"), "<Config><OR>" + NestedScriptTests.OrPath(or) + "</OR><Report>" + Path.Combine(f.Dir, "reports") + "</Report></Config>");

            string printed = Web(
                "wd.SendKeys \"id::user\", \"jo\"\nwd.Clear \"xpath:://input[@id='user']\"\nwd.SendKeys \"UserBox\", \"Ann\"\n" +
                "wd.SelectByText \"id::role\", \"Guest\"\nutil.PrintOut wd.ExecuteScript(\"return document.getElementById('role').value\")\n" +
                "wd.SelectByValue \"id::role\", \"o\"\nutil.PrintOut wd.ExecuteScript(\"return document.getElementById('role').value\")\n" +
                "wd.SelectByIndex \"id::role\", 0\nutil.PrintOut wd.ExecuteScript(\"return document.getElementById('role').value\")\n" +
                "wd.Click \"tagname::input,Index::1\"\nutil.PrintOut wd.IsSelected(\"id::agree\")\n" +
                "wd.Submit \"id::login>==>id::user\"\nutil.PrintOut wd.GetText(\"id::msg\")\n" +
                "wd.Click \"id::go\"\nwd.SendKeys \"id::keys\", \"x{Enter}\"\nutil.PrintOut wd.GetText(\"id::keys\")\n", f);

            Assert.Equal("g\r\no\r\na\r\nTrue\r\nWelcome Ann\r\nkeys:x;Enter;", printed);
        }

        [Fact]
        public void ReadElementsAndTables()
        {
            string printed = Web(
                "util.PrintOut wd.GetAttribute(\"id::user\", \"name\")\nutil.PrintOut wd.GetCssValue(\"id::user\", \"color\")\n" +
                "util.PrintOut wd.GetSize(\"id::user\", \"width\") > 0\nwd.GetLocation \"id::user\", \"lx\", \"ly\"\nutil.PrintOut lx > 0 And ly > 0\n" +
                "util.PrintOut wd.GetTagName(\"id::role\")\nutil.PrintOut wd.IsDisplayed(\"id::user\") & wd.IsEnabled(\"id::off\")\n" +
                "util.PrintOut wd.GetElementCount(\"tagname::option\")\nutil.PrintOut wd.GetElementProperty(\"id::go\", \"text\")\n" +
                "util.PrintOut wd.GetTableRowCount(\"id::people\") & \" \" & wd.GetTableColumnCount(\"id::people\", 1) & \" \" & wd.GetTableHeaderColumnCount(\"id::people\", 0)\n" +
                "util.PrintOut wd.GetTableHeaderText(\"id::people\", 0, 1) & \" \" & wd.GetTableCellText(\"id::people\", 2, 1)\n");

            Assert.Equal("user\r\nrgba(255, 0, 0, 1)\r\nTrue\r\nTrue\r\nselect\r\nTrueFalse\r\n3\r\nLog in\r\n3 2 2\r\nAge 42", printed);
        }

        [Fact]
        public void AlertsFramesAndWindows()
        {
            string printed = Web(
                "wd.Click \"id::ask\"\nwd.SendKeys_Alert \"Zed\"\nwd.Accept_Alert\nutil.PrintOut wd.GetText_Alert()\nwd.Dismiss_Alert\n" +
                "util.PrintOut wd.GetText(\"id::answer\")\n" +
                "wd.SwitchToFrame \"inner\"\nutil.PrintOut wd.GetText(\"id::deep\")\nwd.SwitchToDefaultContent\n" +
                "wd.SwitchToFrame \"id::inner\"\nwd.SwitchToParentFrame\nwd.SwitchToFrame 0\nutil.PrintOut wd.GetText(\"id::deep\")\nwd.SwitchToDefaultContent\n" +
                "wd.Click \"id::pop\"\nutil.PrintOut wd.GetWindowCount()\nwd.SetWindow 1\nutil.PrintOut wd.GetTitle()\nwd.Close\nwd.SetWindow 0\nutil.PrintOut wd.GetTitle()\n");

            Assert.Equal("Sure?\r\nZed false\r\ninside\r\ninside\r\n2\r\nFrame\r\nLogin", printed);
        }

        [Fact]
        public void ScreenshotsScriptsHighlightAndActions()
        {
            TestFolder f = new TestFolder();
            string shot = Path.Combine(f.Dir, "page.png");
            string printed = null;
            List<int> tops = new List<int>();
            HashSet<Form> seen = new HashSet<Form>();
            // The top edge of each highlight is caught while it shows; the second highlight comes
            // after a scroll.
            Thread run = new Thread(() => printed = Web(
                "wd.TakeScreenshot \"" + shot + "\"\nutil.PrintOut wd.ExecuteScript(\"return 6 * 7\")\n" +
                "util.PrintOut \"[\" & wd.ExecuteScript(\"document.title = 'X'\") & \"]\"\n" +
                "util.PrintOut wd.ExecuteScript(\"id::user\", \"return arguments[0].id\")\n" +
                "wd.ExecuteScript \"document.body.style.height = '3000px'\"\nwd.Highlight \"id::later\"\n" +
                "wd.ExecuteScript \"window.scrollTo(0, 150)\"\nwd.Highlight \"id::later\"\n" +
                "wd.InitializeAction\nwd.DoubleClick_Action \"id::keys\"\nwd.SendKeys_Action \"id::keys\", \"q\"\nwd.BuildAndPerform_Action\n" +
                "util.PrintOut wd.GetText(\"id::keys\")\n", f));
            run.Start();
            while (!run.Join(20))
                try
                {
                    List<Form> edges = Application.OpenForms.Cast<Form>().Where(x => x.BackColor == Color.Red).ToList();
                    if (edges.Count > 0 && !seen.Contains(edges[0])) tops.Add(edges[0].Top);
                    seen.UnionWith(edges);
                }
                catch (InvalidOperationException) { }

            Assert.Equal("42\r\n[]\r\nuser\r\nkeys:dbl;q;", printed);
            Assert.Equal(new[] { tops[0], tops[0] - 150 }, tops);
            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
            Assert.True(new FileInfo(shot).Length > 0);
        }

        [Fact]
        public void ParkedDriversKeepTheirPages()
        {
            string printed = Web(
                "wd.ParkDriver1\n" + Chrome + "wd.NavigateToUrl \"file://" + Pages + "/frame.html\"\nwd.ParkDriver2\n" +
                "wd.UnParkDriver1\nutil.PrintOut wd.GetTitle()\nwd.Quit\nwd.UnParkDriver2\nutil.PrintOut wd.GetTitle()\n");

            Assert.Equal("Login\r\nFrame", printed);
        }

        [Fact]
        public void MissingElementGivesErrorRowAndRunGoesOn()
        {
            TestFolder f = new TestFolder();
            string printed = Web("wd.SetImplicitWait 0\nwd.Click \"id::nothere\"\nutil.PrintOut wd.GetTitle()\n", f);

            Assert.Equal("Login", printed);
            Assert.Equal("Pass:0 ; Fail:1 ; Complete:0", result);
            Assert.Contains("<td>Click</td>", f.Report("web"));
        }

        [Fact]
        public void ObjectStringLevelsIndexAndExist()
        {
            TestFolder f = new TestFolder();
            string printed = Web(
                "wd.SetImplicitWait 0\nwd.Click \"classname::item,Index::2>==>tagname::button\"\n" +
                "util.PrintOut wd.GetText(\"classname::item,Index::2>==>tagname::button\")\nutil.PrintOut wd.Exist(\"id::list\")\n" +
                "util.PrintOut \"[\" & wd.GetText(\"id::list>==>id::nothere\") & \"]\"\n" +
                "wd.Click \"id::later\"\nutil.PrintOut wd.Exist(\"id::late\", 5)\n" +
                "util.PrintOut wd.Exist(\"classname::item,Index::2>==>tagname::button\") & wd.Exist(\"id::agree,Index::0\", 1)\n", f);

            Assert.Equal("C clicked\r\nTrue\r\n[]\r\nTrue\r\nTrueTrue", printed);
            Assert.Equal("Pass:0 ; Fail:1 ; Complete:0", result);
            Assert.Contains("<td>GetText</td>", f.Report("web"));
        }

        [Fact]
        public void RemoteDriverAtChromedriverUrl()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // Chromium refuses to run as root without --no-sandbox, which remote options given as
            // text cannot pass, so the chromedriver runs as an unprivileged user.
            using (Process chromedriver = Process.Start(new ProcessStartInfo("runuser", "-u nobody -- /usr/bin/chromedriver --port=" + port) { UseShellExecute = false }))
            {
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    TestFolder f = new TestFolder();
                    f.Run("remote.vbs",
                        "wd.UseChrome_RemoteOptions\nwd.PageLoadStrategy_RemoteOptions \"Eager\"\n" +
                        "wd.InitializeRemoteDriver \"http://127.0.0.1:" + port + "/\"\nwd.NavigateToUrl \"" + Page + "\"\n" +
                        "util.PrintOut wd.GetTitle()\nwd.Quit\n");
                    Assert.Equal("Login", ExtremeTest.PrintValue);
                }
                finally
                {
                    Process.Start("pkill", "-u nobody chromedriver").WaitForExit();
                }
            }
        }
    }
}
