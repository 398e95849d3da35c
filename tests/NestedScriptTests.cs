using System.IO;
using Xunit;

namespace TesterAt.Tests
{
    public class NestedScriptTests
    {
        /// <summary>The form of an OR path that the object repository's pattern takes here.</summary>
        public static string OrPath(string path)
        {
            return "\\" + path.Replace('/', '\\');
        }

        [Fact]
        public void NestedRunWritesItsOwnReportAndReturnsCounts()
        {
            TestFolder main = new TestFolder();
            TestFolder inner = new TestFolder();
            string child = inner.Write("child.vbs", "Logger.Pass \"inner\", \"ok\"\nLogger.Fail \"inner\", \"bad\"\nutil.PrintOut \"from child\"\n" +
                "k = 7\nutil.PrintOut util.Eval(\"k\")\nutil.KillProcessByID -5\nutil.Wait -1\n");
            TestFolder bare = new TestFolder();
            File.Delete(Path.Combine(bare.Dir, "Config.xml"));

            string result = main.RunClosingMessages("parent.vbs",
                "k = 3\nr = Test.Run(\"" + child + "\")\nutil.PrintOut r\nLogger.Complete \"nested\", r\n" +
                "util.PrintOut \"[\" & Test.Run(\"" + bare.Write("bare.vbs", "Logger.Pass \"bare\", \"ok\"\n") + "\") & \"]\"\n");

            Assert.Equal("Pass:0 ; Fail:0 ; Complete:1", result);
            Assert.Equal("from child\r\n7\r\nPass:1 ; Fail:3 ; Complete:0\r\n[]", ExtremeTest.PrintValue);
            string report = inner.Report("child.vbs");
            Assert.Equal(1, TestFolder.Rows(report, "Pass"));
            Assert.Equal(1, TestFolder.Rows(report, "Fail"));
            Assert.Contains("<td>    at global code [Script Document]:   <Line> 2:0 -> r = Test.Run(", report);
            Assert.Contains("<td>Pass:1 ; Fail:3 ; Complete:0</td>", main.Report("parent"));
        }

        [Fact]
        public void ObjectRepositoryLookups()
        {
            TestFolder f = new TestFolder();
            string or = f.Write("or.xml",
                "<Objects>\n  <MainWindow>name::Main\n    <Panel>automationid::panel1\n      <OkButton>name::OK</OkButton>\n    </Panel>\n  </MainWindow>\n</Objects>\n");
            File.WriteAllText(Path.Combine(f.Dir, "Config.xml"), "<Config><OR>" + OrPath(or) + "</OR><Report>" + Path.Combine(f.Dir, "reports") + "</Report></Config>");

            f.Run("or.vbs", "util.PrintOut orep.GetObjects(\"OkButton\")\nutil.PrintOut \"[\" & orep.GetObjectString(\"Missing\") & \"]\"\n");

            Assert.Equal("name::Main>==>automationid::panel1>==>name::OK\r\n[]", ExtremeTest.PrintValue);
        }

        [Fact]
        public void NativeLibraryCallReturnsItsValue()
        {
            TestFolder f = new TestFolder();
            string result = f.Run("dll.vbs", "util.PrintOut dll.LoadAndRun(\"libc.so.6\", \"int\", \"public static extern int abs(int x)\", \"abs(-42)\")\n");

            Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
            Assert.Equal("42", ExtremeTest.PrintValue);
        }

        [Fact]
        public void NativeLibraryBadDeclarationGivesErrorRow()
        {
            TestFolder f = new TestFolder();
            string result = f.Run("dllbad.vbs", "r = dll.LoadAndRun(\"libc.so.6\", \"int\", \"public static extern int abs(\", \"abs(-42)\")\nutil.PrintOut \"after\"\n");

            Assert.Equal("Pass:0 ; Fail:1 ; Complete:0", result);
            Assert.Equal("after", ExtremeTest.PrintValue);
            Assert.Equal(1, TestFolder.Rows(f.Report("dllbad"), "Error On Action"));
        }
    }
}
