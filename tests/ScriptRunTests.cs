using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TesterAt.Tests
{
    /// <summary>
    /// A test folder as a user lays it out: Config.xml, libraries and the test script.
    /// </summary>
    public class TestFolder
    {
        public readonly string Dir;

        public TestFolder(string config = "")
        {
            Dir = Path.Combine(Path.GetTempPath(), "xt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Write("Config.xml", "<Config>" + config + "<Report>" + Path.Combine(Dir, "reports") + "</Report></Config>");
        }

        public string Write(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        public string Run(string name, string script)
        {
            return new Script().Run(Write(name, script));
        }

        /// <summary>Runs the script on its own thread, closing each message box as a user would.</summary>
        public string RunClosingMessages(string name, string script)
        {
            string path = Write(name, script), result = null;
            Thread run = new Thread(() => result = new Script().Run(path));
            run.Start();
            for (int i = 0; i < 100 && !run.Join(100); i++)
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList()) box.BeginInvoke(new Action(box.Close));
            Assert.False(run.IsAlive);
            return result;
        }

        /// <summary>The newest report page of the test, and its folder.</summary>
        public string Report(string test, out string folder)
        {
            string file = Directory.GetFiles(Path.Combine(Dir, "reports", test), "*.hta", SearchOption.AllDirectories).OrderBy(File.GetLastWriteTime).Last();
            folder = Path.GetDirectoryName(file);
            return File.ReadAllText(file);
        }

        public string Report(string test)
        {
            string folder;
            return Report(test, out folder);
        }

        public static int Rows(string report, string result)
        {
            return Regex.Matches(report, @"<td>\s*" + result + @"\s*</td>").Count;
        }
    }

    public class ScriptRunTests
    {
        [Fact]
        public void RunWithLibraryWritesReportAndResult()
        {
            TestFolder f = new TestFolder();
            string lib = f.Write("lib.vbs", "Function Twice(x)\r\n    Twice = x * _\r\n        2\r\nEnd Function\r\n");
            File.WriteAllText(Path.Combine(f.Dir, "Config.xml"), "<Config><Library>." + lib + "</Library><Report>" + Path.Combine(f.Dir, "reports") + "</Report></Config>");

            string result = f.RunClosingMessages("first.vbs", "If Twice(21) = 42 Then\n  Logger.Pass \"Twice\", \"42\"\nElse\n  Logger.Fail \"Twice\", \"not 42\"\nEnd If\nLogger.Complete \"End\", \"done\"\n");

            Assert.Equal("Pass:1 ; Fail:0 ; Complete:1", result);
            string folder;
            string report = f.Report("first", out folder);
            Assert.Equal("Rep1", Path.GetFileName(folder));
            Assert.Contains("<title>first.vbs</title>", report);
            Assert.Matches("<strong>Pass</strong></td>\\s*<td[^>]*> <div align=\"center\">\\s*1\\s*</div>", report);
            Assert.Equal(1, TestFolder.Rows(report, "Pass"));
            Assert.Equal(1, TestFolder.Rows(report, "Complete"));

            // A second run gets the next Rep folder and fresh counts.
            Assert.Equal("Pass:1 ; Fail:0 ; Complete:1", f.Run("first.vbs", File.ReadAllText(Path.Combine(f.Dir, "first.vbs"))));
            f.Report("first", out folder);
            Assert.Equal("Rep2", Path.GetFileName(folder));
        }

        [Fact]
        public void RunWithoutConfigStopsAndWritesNoReport()
        {
            TestFolder f = new TestFolder();
            File.Delete(Path.Combine(f.Dir, "Config.xml"));
            string name = "nocfg" + Guid.NewGuid().ToString("N") + ".vbs";
            string result = f.RunClosingMessages(name, "Logger.Pass \"one\", \"1\"\n");

            Assert.Equal("", result);
            Assert.Empty(Directory.GetFiles(f.Dir, "*.hta", SearchOption.AllDirectories));
            Assert.Empty(Directory.GetFiles(Environment.CurrentDirectory, "*" + name + "*"));
            Assert.Empty(Directory.GetFiles("/", "*" + name + "*"));
        }

        [Fact]
        public void StopInterruptsRunAndReportIsStillWritten()
        {
            TestFolder f = new TestFolder();
            string script = f.Write("stop.vbs", "Logger.Pass \"one\", \"1\"\nutil.Wait 1\nutil.Wait 1\nutil.Wait 1\nLogger.Pass \"two\", \"2\"\n");
            string result = null;
            Thread run = new Thread(() => result = new Script().Run(script));
            run.Start();
            for (int i = 0; i < 100 && (ExtremeTest.CurrentLine != "3" || ExtremeTest.CurrentFile != script); i++) Thread.Sleep(50);
            Assert.Equal("3", ExtremeTest.CurrentLine);
            new ExtremeTest().Abort();
            Assert.True(run.Join(10000));

            Assert.Equal("Pass:1 ; Fail:0 ; Complete:0", result);
            Assert.Equal(1, TestFolder.Rows(f.Report("stop"), "Pass"));
        }

        [Fact]
        public void PauseHoldsTheRunUntilResumed()
        {
            TestFolder f = new TestFolder();
            string script = f.Write("pause.vbs", "util.Wait 1\nLogger.Pass \"two\", \"2\"\n");
            ExtremeTest.isPaused = false;
            string result = null;
            Thread run = new Thread(() => result = new Script().Run(script));
            run.Start();
            while (ExtremeTest.CurrentLine != "1" || ExtremeTest.CurrentFile != script) Thread.Sleep(5);
            ExtremeTest.isPaused = true;
            Thread.Sleep(1500);
            Assert.True(run.IsAlive);
            Assert.Equal("2", ExtremeTest.CurrentLine);
            ExtremeTest.isPaused = false;
            Assert.True(run.Join(10000));
            Assert.Equal("Pass:1 ; Fail:0 ; Complete:0", result);
        }

        [Fact]
        public void LoggerRowsInEveryFormIncludingScreenshots()
        {
            TestFolder f = new TestFolder();
            string shot = f.Write("given.png", "png");
            string result = f.Run("rows.vbs",
                "Logger.Pass \"p1\", \"d\"\n" +
                "Logger.Pass \"p2\", \"d\", \"act\", \"exp\"\n" +
                "Logger.Pass \"p3\", \"d\", \"" + shot + "\"\n" +
                "Logger.Fail \"f1\", \"d\", True\n" +
                "Logger.Fail \"f2\", \"d\", \"a\", \"e\"\n" +
                "Call Logger.Complete(\"c1\", \"d\", \"a\", \"e\", False)\n");

            Assert.Equal("Pass:3 ; Fail:2 ; Complete:1", result);
            string folder;
            string report = f.Report("rows", out folder);
            Assert.Contains("<td>act</td>", report);
            Assert.Contains("value=\"given.png\"", report);
            Assert.True(File.Exists(Path.Combine(folder, "given.png")));
            string taken = Regex.Match(report, "value=\"(text-[^\"]+\\.png)\"").Groups[1].Value;
            Assert.True(new FileInfo(Path.Combine(folder, taken)).Length > 0);

            // In a browser, hovering a row's link shows its screenshot.
            File.WriteAllText(Path.Combine(folder, "rows.html"), report);
            f.Run("hover.vbs", WebTests.Chrome + "wd.NavigateToUrl \"file://" + folder + "/rows.html\"\n" +
                "wd.InitializeAction\nwd.MoveToElement_Action \"tagname::a\"\nwd.BuildAndPerform_Action\n" +
                "util.PrintOut wd.GetCssValue(\"tagname::img\", \"visibility\") & \" \" & wd.ExecuteScript(\"return document.images[0].src\")\nwd.Quit\n");
            Assert.Equal("visible file://" + folder + "/given.png", ExtremeTest.PrintValue);
        }

        [Fact]
        public void UtilityEvalPrintOutAndEnvironment()
        {
            TestFolder f = new TestFolder();
            f.Run("util.vbs",
                "util.Eval \"total = 6 * 7\"\n" +
                "util.PrintOut \"total=\" & total\n" +
                "util.PrintOut util.Eval(\"total / 4\")\n" +
                "util.PrintOut util.Environment(\"name\")\n" +
                "util.PrintOut util.EncodeURl(\"a b/c\")\n");

            Assert.Equal("total=42\r\n10.5\r\nutil.vbs\r\na%20b%2Fc", ExtremeTest.PrintValue);
        }

        [Fact]
        public void StackTraceAndQuitTest()
        {
            TestFolder f = new TestFolder();
            string result = f.Run("quit.vbs", "Logger.Pass \"one\", \"1\"\nutil.PrintOut util.StackTrace()\nutil.QuitTest\nLogger.Pass \"two\", \"2\"\n");

            Assert.Equal("    at global code [Script Document]:4:0 -> util.PrintOut util.StackTrace()", ExtremeTest.PrintValue);
            Assert.Equal("Pass:1 ; Fail:0 ; Complete:1", result);
            Assert.Contains("<td>Test Stoped</td>", f.Report("quit"));
            Assert.True(ExtremeTest.isEnd);
        }

        [Fact]
        public void FailingHostCallGivesErrorRowAndRunGoesOn()
        {
            TestFolder f = new TestFolder();
            string result = f.Run("err.vbs", "util.KillProcessByID -5\nutil.Wait -1\nLogger.Pass \"after\", \"still running\"\n");

            Assert.Equal("Pass:1 ; Fail:2 ; Complete:0", result);
            string report = f.Report("err");
            Assert.Equal(2, TestFolder.Rows(report, "Error On Action"));
            Assert.Contains("Error at Line: 1 File: " + Path.Combine(f.Dir, "err.vbs"), report);
        }
    }
}
