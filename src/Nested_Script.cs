/*
 * Runs a VBScript test file in its own script engine and writes an HTML Application (.hta) report
 * of the results. It also holds a helper that compiles and calls a native DLL function at run
 * time, and a lookup of object-repository entries. Nested_Script.Run resets the shared
 * Report_Nested counters and templates and records run data in ExtremeTest.TestData_Nested. It
 * then registers host objects and runs every library listed in the Config.xml beside the test
 * script, each after GetScriptForDebugging has put a db.DebugIT call before its lines, and last
 * runs the test file itself. Whether the run ends normally or throws after the report folder
 * exists, the report is built from the static Report_Nested strings and the counts are returned as
 * text. OR.GetObjects reads the OR entries of Config.xml and turns a key into a chain of names
 * taken from its ancestors.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using System.Xml;
using System.Net.Mail;

using System.Runtime.InteropServices;

using OpenQA.Selenium;
using Microsoft.ClearScript.Windows;
using Microsoft.ClearScript;
using OpenQA.Selenium.Appium;
using OpenQA.Selenium.Interactions;
using System.Runtime;
namespace TesterAt
{
    class Nested_Script
    {

        /// <summary>
        /// Static, so it is shared by every Nested_Script instance; each Run replaces it with a new
        /// engine and disposes it once the scripts finish.
        /// </summary>
        public static VBScriptEngine engine_Nested;
        /// <summary>
        /// sFileLocation is the test script's path, and its folder must hold Config.xml. Returns
        /// "Pass:n ; Fail:n ; Complete:n", for example "Pass:3 ; Fail:1 ; Complete:4". Returns ""
        /// when a failure comes before the report folder is recorded.
        /// </summary>
        public string Run(string sFileLocation) {
            try
            {
                // The counters and the row buffer are static on Report_Nested, so they are zeroed
                // here; otherwise totals and rows from an earlier run would carry into this
                // report.
                Report_Nested.sPass = 0;
                Report_Nested.sFail = 0;
                Report_Nested.sComplete = 0;
                Report_Nested.sMidNew = "";


                // The page head holds two functions for screenshot rows: changeVisibility shows
                // the image after the hovered link, loads the link's value attribute into it and
                // scrolls to it; Release hides the image and clears its src on mouseout.
                Report_Nested.initText =
                   "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"\r\n<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">\r\n<title>Report</title>\r\n<script>\r\n\r\nfunction changeVisibility(elemnt,val) {\r\nelemnt.nextSibling.style.visibility = \"visible\";\r\nelemnt.nextSibling.src = val;\r\n\r\nvar rect = elemnt.getBoundingClientRect();\r\nwindow.scrollTo(rect.right-10, document.body.scrollTop  + rect.top-10)\r\n\r\n}\r\n\r\nfunction Release(elem) {\r\n    elem.style.visibility = \"hidden\";   \r\n    elem.src = \"\";\r\n}\r\n</script>\r\n</head>\r\n\r\n<body>\r\n";

                // The details, status and step-row templates hold placeholder words such as
                // myTestName, myPass, STEP and RESULT where values belong, and mycolor sits in the
                // row's bgcolor attribute.
                Report_Nested.stabDetails = "\r\n<table width=\"663\" height=\"178\" border=\"1\">\r\n  <tr bgcolor=\"#0099CC\">\r\n    <td width=\"90\" bordercolor=\"#FFFFFF\"><strong> Name  </strong></td>\r\n    <td width=\"557\"> myTestName  </td>\r\n  </tr>\r\n  <tr bgcolor=\"#66CCCC\">\r\n    <td><strong>Path</strong></td>\r\n    <td>myTestPath</td>\r\n  </tr>\r\n  <tr bgcolor=\"#0099CC\">\r\n    <td><strong>User </strong></td>\r\n    <td>myUser </td>\r\n  </tr>\r\n  <tr bgcolor=\"#66CCCC\">\r\n    <td><strong>Machine</strong></td>\r\n    <td>myMachine</td>\r\n  </tr>\r\n  <tr bgcolor=\"#0099CC\">\r\n    <td><strong>Start Time </strong></td>\r\n    <td>myStart</td>\r\n  </tr>\r\n  <tr bgcolor=\"#66CCCC\">\r\n    <td><strong>End Time </strong></td>\r\n    <td>myEnd</td>\r\n  </tr>\r\n</table>\r\n <p>&nbsp;</p>";
                Report_Nested.sStatus = " <table width=\"178\" height=\"78\" border=\"1\">\r\n  <tr bgcolor=\"#0099CC\">\r\n    <td width=\"86\"><strong>Pass</strong></td>\r\n    <td width=\"98\"> <div align=\"center\">myPass </div></td>\r\n  </tr>\r\n  <tr bgcolor=\"#66CCCC\">\r\n    <td><strong>Fail</strong></td>\r\n    <td><div align=\"center\">myFail</div></td>\r\n  </tr>\r\n  <tr bgcolor=\"#0099CC\">\r\n    <td><strong>Complete</strong></td>\r\n    <td> <div align=\"center\">myComplete </div></td>\r\n  </tr>\r\n</table>\r\n <p>&nbsp;</p>";
                Report_Nested.sTab2 = "<table width=\"872\" height=\"148\" border=\"1\">\r\n  <tr bgcolor=\"#0099CC\">\r\n    <th width=\"125\"><div align=\"center\">Step Name </div></th>\r\n    <th width=\"368\"> <div align=\"center\">Description </div></th>\r\n    <th width=\"103\"><div align=\"center\">Actual</div></th>\r\n    <th width=\"96\"><div align=\"center\">Expected</div></th>\r\n    <th width=\"146\"><div align=\"center\">Status</div></th>\r\n  </tr>\r\n";
                Report_Nested.sMid = "<tr bgcolor= \"mycolor\">\r\n    <td>STEP</td>\r\n    <td>DESC</td>\r\n    <td>ACTUAL</td>\r\n    <td>EXPECTED</td>\r\n    <td>RESULT</td>\r\n  </tr>";

                // Same row as sMid, but the status cell is a link whose hover shows the image
                // named by its value attribute, through changeVisibility in initText.
                Report_Nested.sMidSS = "<tr bgcolor= \"mycolor\">\r\n    <td>STEP</td>\r\n    <td>DESC</td>\r\n    <td>ACTUAL</td>\r\n    <td>EXPECTED</td>\r\n    <td>\r\n    <a href=\"\" value=\"Screenshot\"\r\n      onmouseover = \"changeVisibility(this,this.getAttribute('value'))\"\r\n     >\r\n    RESULT\r\n   </a><img  onmouseout = \"Release(this)\"   id = \"place-holder-1\" style=\"zindex: 100; visibility: hidden; position: absolute;\" />\r\n</td>\r\n  </tr>\r\n";

                Report_Nested.slast = "</table>\r\n</body>\r\n</html>\r\n";

                OperatingSystem os = Environment.OSVersion;
                string winUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                // Splits on both separators so either slash form works; C:\t\a.vbs gives a last
                // part of a.vbs, the NAME later used in the report file name.
                string[] parts = sFileLocation.Split('\\', '/');
                string sName = parts[parts.Length - 1];

                ////// split location to path
                string sPath = new FileInfo(sFileLocation).Directory.FullName;


                // Set test data

                Report_Nested rp = new Report_Nested();
                // Cleared first so keys from an earlier run do not remain; PATH locates
                // Config.xml, and NAME with REPORTPATH form the report file path on both the
                // success and the catch path.
                TesterAt.ExtremeTest.TestData_Nested.Clear();
                TesterAt.ExtremeTest.TestData_Nested.Add("LOCATION", sFileLocation);
                TesterAt.ExtremeTest.TestData_Nested.Add("NAME", sName);
                TesterAt.ExtremeTest.TestData_Nested.Add("USER", winUser);
                TesterAt.ExtremeTest.TestData_Nested.Add("VERSION", os.Version.ToString());
                TesterAt.ExtremeTest.TestData_Nested.Add("PATH", sPath);


                TesterAt.ExtremeTest.TestData_Nested.Add("START", DateTime.Now.ToString());
                // The report folder is made before any script runs; once this key exists, the
                // catch path can still write a report.
                TesterAt.ExtremeTest.TestData_Nested.Add("REPORTPATH", rp.CreateNewRepFolder());
                engine_Nested = new VBScriptEngine(WindowsScriptEngineFlags.EnableDebugging);
                engine_Nested.HostWindow = new TesterAt.HostWindow();

                // load vb engine for InputBox

                MSScriptControl.ScriptControlClass sc = new MSScriptControl.ScriptControlClass();
                sc.Language = "VBScript";
                sc.AllowUI = true;
                // A Timeout of -1 means the script control never stops a long-running evaluation.
                sc.Timeout = -1;
                sc.Eval("me");

                // Add Host Objects to script

                engine_Nested.AddHostObject("host", new HostFunctions());
                engine_Nested.AddHostObject("db", new TesterAt.ExtremeTest() { }); // DB is info table object
                engine_Nested.AddHostObject("wd", new WDriver() { });
                engine_Nested.AddHostObject("native", new Native() { });
                engine_Nested.AddHostObject("uia", new UIA() { });
                engine_Nested.AddHostObject("util", new Utility_Nested());
                engine_Nested.AddHostObject("dll", new Extern() { });
                engine_Nested.AddHostObject("orep", new TesterAt.OR() { });
                engine_Nested.AddHostObject("Logger", new Report_Nested() { });
                engine_Nested.AddHostObject("app", new TesterAt.Android() { });
                // Test exposes a fresh Nested_Script, so a script can start another Run; that run
                // resets the static Report_Nested counters and replaces engine_Nested.
                engine_Nested.AddHostObject("Test", new Nested_Script() { });

                engine_Nested.AddHostObject("ocr", new OCR_Tess() { });
                engine_Nested.AddHostObject("img", new Img_Process() { });

                engine_Nested.AccessContext = typeof(UIA);
                engine_Nested.AccessContext = typeof(WDrivers);
                engine_Nested.AccessContext = typeof(Native);
                engine_Nested.AccessContext = typeof(OR);
                engine_Nested.AccessContext = typeof(Report);
                engine_Nested.AccessContext = typeof(Nested_Script);
                engine_Nested.AccessContext = typeof(Utility_Nested);
                XmlDataDocument xmldoc = new XmlDataDocument();
                XmlNodeList xmlnode;
                string st = "Library";

                FileStream fs = new FileStream(TesterAt.ExtremeTest.TestData_Nested["PATH"] + "\\" + "Config.xml", FileMode.Open, FileAccess.Read);
                xmldoc.Load(fs);
                fs.Close();
                xmlnode = xmldoc.GetElementsByTagName(st);

                string sScript = "";
                // Each Library element names a script that runs in document order before the test,
                // so the functions and variables it defines exist when the test script executes;
                // with no Library element only the test runs.
                for (int i = 0; i < xmlnode.Count; i++)
                {
                    string sLib = xmlnode[i].InnerXml;

                    // The element text loses its first character in GetFormatedPath before it is
                    // used as the file path.
                    string sLibFile = GetFormatedPath(sLib);
                    string sPathLib;
                    using (StreamReader reader = new StreamReader(sLibFile))
                    {
                        sPathLib = reader.ReadToEnd();
                    }
                    // Libraries run with debug hooks, while the test script executed after this
                    // loop runs as read, without them.
                    string sScriptNew = GetScriptForDebugging(sPathLib, sLibFile);
                    Nested_Script.engine_Nested.Execute(sScriptNew);
                }
                // execute the test script

                Nested_Script.engine_Nested.Execute(System.IO.File.ReadAllText(sFileLocation)); // execute file


                // Disposed before the report is built; the report reads only static Report_Nested
                // fields, not the engine.
                Nested_Script.engine_Nested.Dispose();


                // Report to Local Path

                Report_Nested r2 = new Report_Nested();
                // Both calls come before the strings below are joined, so anything they change in
                // the static report fields reaches the file.
                r2.CreateStatus();
                r2.CreateDetails();

                // Joined in page order: head, details table, status table, step-table header, the
                // step rows gathered in sMidNew, then the closing tags.
                string newString = Report_Nested.initText + Report_Nested.stabDetails + Report_Nested.sStatus + Report_Nested.sTab2 + Report_Nested.sMidNew + Report_Nested.slast;
               
                // The time stamp uses a 12-hour clock with AM/PM (hh, tt) and only dashes and an
                // underscore as separators, so it carries no colon, which file names do not allow;
                // the .hta extension makes Windows open the report as an HTML Application.
                string sName2 = TesterAt.ExtremeTest.TestData_Nested["NAME"] + "-" + string.Format("{0:yyyy-MM-dd_hh-mm-ss-tt}", DateTime.Now) + ".hta";
                using (StreamWriter writer = new StreamWriter(TesterAt.ExtremeTest.TestData_Nested["REPORTPATH"] + "\\" + sName2))
                {
                    writer.WriteLine(newString);
                }

                

                return "Pass:" + Report_Nested.sPass + " ; Fail:" + Report_Nested.sFail + " ; Complete:" + Report_Nested.sComplete;
            
            }
            catch (Exception b) {
                // The host-interruption message is not shown, so stopping a run raises no popup,
                // yet the report is still written below.
                if (b.Message != "Script execution interrupted by host")
               MessageBox.Show(b.Message);
                // The catch path builds the same report as the success path, so counts and rows
                // logged before the failure still reach the .hta file. A failure before the engine
                // or the report folder was made leaves no engine to dispose, or no report; without
                // a report folder the run returns "".
                if (Nested_Script.engine_Nested != null) Nested_Script.engine_Nested.Dispose();
                if (!TesterAt.ExtremeTest.TestData_Nested.ContainsKey("REPORTPATH")) return "";

                Report_Nested r2 = new Report_Nested();
                

                r2.CreateStatus();
               r2.CreateDetails();

                string newString = Report_Nested.initText + Report_Nested.stabDetails + Report_Nested.sStatus + Report_Nested.sTab2 + Report_Nested.sMidNew + Report_Nested.slast;
                string sName2 = TesterAt.ExtremeTest.TestData_Nested["NAME"] + "-" + string.Format("{0:yyyy-MM-dd_hh-mm-ss-tt}", DateTime.Now) + ".hta";

                using (StreamWriter writer = new StreamWriter(TesterAt.ExtremeTest.TestData_Nested["REPORTPATH"] + "\\" + sName2))
                {
                    writer.WriteLine(newString);
                }
                return "Pass:" + Report_Nested.sPass + " ; Fail:" + Report_Nested.sFail + " ; Complete:" + Report_Nested.sComplete;
            
            }

        }
        public string GetScriptForDebugging(string sCode, string sFileLocation)
        {
            int lineCount = sCode.Split('\n').Length;

             string[] lines = sCode.Split('\n');
                string sfinal = "";
                bool bContinued = false, bSelect = false;
                string sPad = "";
                for (int s_Line = 0; s_Line < lineCount; s_Line++)
                {
                    // Lines are split on \n and cut at the first \r, so CRLF and LF input both
                    // give the bare text, and each line is rejoined with CRLF.
                    string[] sNumber = lines[s_Line].Split('\r');
                    string sStep = sNumber[0];

                    // VBScript takes no statement inside a line continued with "_", nor between
                    // Select Case and its first Case: those lines get no hook, and an empty line
                    // after the statement keeps every line at its place.
                    string sHook = "db.DebugIT " + s_Line + ",\"" + sFileLocation + "\"\r\n";
                    if (bContinued || bSelect)
                    {
                        sHook = "";
                        sPad = sPad + "\r\n";
                    }
                    string sWord = sStep.Trim().ToUpper();
                    // Both flags come from the current line and take effect on the next one;
                    // bSelect stays set over lines that are not a Case, such as blank or comment
                    // lines after Select Case.
                    bContinued = sWord.EndsWith("_");
                    bSelect = sWord.StartsWith("SELECT CASE") || (bSelect && !sWord.StartsWith("CASE"));

                    // Both branches give the same text on the first line, since sfinal is still
                    // empty there.
                    if (s_Line == 0)
                    {
                        sfinal = sHook + sStep + "\r\n";
                    }
                    else
                    {
                        sfinal = sfinal + sHook + sStep + "\r\n";
                    }
                    // Padding is held back while a line ends in "_", since an empty line inside a
                    // continued statement would end it; for "a = _", "b" the empty line goes after
                    // "b".
                    if (!bContinued)
                    {
                        sfinal = sfinal + sPad;
                        sPad = "";
                    }

                }

                return sfinal;


        }
        /// <summary>
        /// Returns FileName without its first character; "Xabc" gives "abc", and an empty or
        /// one-character name gives "".
        /// </summary>
        internal string GetFormatedPath(string FileName)
        {
            string sX = "";
            for (int i = 1; i < FileName.Length; i++)
            {
                sX = sX + FileName.Substring(i, 1);
            }
            return sX;
        }
    }
    /// <summary>
    /// Calls one function of a native DLL by writing a small C# program around the given
    /// declaration, compiling it in memory and invoking it.
    /// </summary>
    public class Extern
    {
        /// <summary>
        /// sDll goes into the DllImport attribute, sDec is the member it marks (a ";" is added
        /// after it), sReturn is the type of run's result, and sMeth is the expression assigned to
        /// it. For example: "user32.dll", "int", "public static extern int GetSystemMetrics(int
        /// n)", "GetSystemMetrics(0)". Returns the result's ToString(), or null after an error
        /// unless Retry succeeds.
        /// </summary>
        public string LoadAndRun(string sDll, string sReturn, string sDec, string sMeth)
        {
            try
            {
                string dynamicString =
   @"
    using System;
    using System.Windows.Forms;
using System.Runtime.InteropServices;
    namespace TesterAt
    {
        public class Program1
        {
            [ DllImport(""MyDLL"") ]
            
                   MyDec;
            public static void Main()
            {

            }
            public static MyRet run()
            {
            MyRet b =  MyMeth;
                return b;
            }
        }
    }
"; // string which use to compile and get output dynamically
                // MyRet appears twice in the template, and Replace changes both.
                dynamicString = dynamicString.Replace("MyDLL", sDll);
                dynamicString = dynamicString.Replace("MyDec", sDec);
                dynamicString = dynamicString.Replace("MyRet", sReturn);
                dynamicString = dynamicString.Replace("MyMeth", sMeth);
                // To generate a code DOM tree from source.
                Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
                // parameters from dynamically generated code.
                System.CodeDom.Compiler.CompilerParameters parameters = new System.CodeDom.Compiler.CompilerParameters();
                parameters.ReferencedAssemblies.Add("System.Drawing.dll");
                parameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                parameters.GenerateInMemory = true;
                // GenerateExecutable needs an entry point, which the empty Main supplies; only run
                // is called.
                parameters.GenerateExecutable = true;
                // CompilerResults of Code Compiler that compiles source code.
                System.CodeDom.Compiler.CompilerResults results = provider.CompileAssemblyFromSource(parameters, dynamicString);
                // Compiler errors are gathered into one message and thrown, so they land in the
                // catch below like any other failure.
                if (results.Errors.HasErrors)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    foreach (System.CodeDom.Compiler.CompilerError error in results.Errors)
                    {
                        sb.AppendLine(string.Format("Error ({0}): {1}", error.ErrorNumber, error.ErrorText));
                    }

                    throw new InvalidOperationException(sb.ToString());
                }

                System.Reflection.Assembly assembly = results.CompiledAssembly;
                Type program = assembly.GetType("TesterAt.Program1");
                System.Reflection.MethodInfo main = program.GetMethod("run");

                // run is static, so no instance is passed. A null result makes ToString throw. An
                // exception from inside run arrives wrapped by reflection, so the catch sees the
                // wrapper's message.
                return main.Invoke(null, null).ToString();
            }
            catch (Exception b)
            {
                string am = "LoadAndRun";
                // With popups on, the user chooses. Abort logs and interrupts the engine held by
                // TesterAt.Script. Retry logs, calls LoadAndRun again with the same arguments and
                // returns its result. Ignore logs and calls sp.Ignore. Abort and Ignore then
                // return null, and with popups off the error is only logged.
                if (TesterAt.ExtremeTest.bShowErrorPopup)
                {
                    // A new TopMost form owns the dialog so it shows above other windows.
                    DialogResult result = MessageBox.Show(new Form() { TopMost = true }, b.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(am, rp.StackTrace());
                            TesterAt.Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(am, rp.StackTrace());
                            return LoadAndRun(sDll, sReturn, sDec, sMeth);

                        case "Ignore":
                            rp.ActionError(am, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(am, rp.StackTrace());
                    return null;
                }

            }

        }
        /// <summary>
        /// Created with each Extern instance, before any of its methods run.
        /// </summary>
        Report rp = new Report();
        Support sp = new Support();
    }
    class OR
    {
        /// <summary>
        /// Finds the first OR file listed in Config.xml that has an element named sKey. Returns the
        /// first child text of that element and of each ancestor above it, outermost first, joined
        /// with "&gt;==&gt;". Stops below an element named Objects or after 11 levels.
        /// </summary>
        public string GetObjects(string sKey)
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            XmlNodeList xmlnode;
            string st = "OR";
            string sX = null;
            bool bF = false;
            // Reads PATH from TestData, not TestData_Nested, so the folder comes from the TestData
            // table.
            string sPath = TesterAt.ExtremeTest.TestData["PATH"].ToString();
            FileStream fs = new FileStream(sPath+"\\" + "Config.xml", FileMode.Open, FileAccess.Read);
            xmldoc.Load(fs);
            fs.Close();
            xmlnode = xmldoc.GetElementsByTagName(st);

            for (int i = 0; i < xmlnode.Count; i++)
            {
                XmlDataDocument xmldocO = new XmlDataDocument();
                XmlNodeList xmlnodeO = null;
                sX = null;
                string sFile = xmlnode[i].InnerXml;
                // Pulls a file path out of the entry text: an upper-case drive path such as
                // C:\x\or.xml or a path starting with two backslashes, ending in a
                // 2-to-6-character extension. No match gives "", which File.Exists rejects.
                Match m = Regex.Match(sFile, @"([A-Z]:\\[^/:\*\?<>\|]+\.\w{2,6})|(\\{2}[^/:\*\?<>\|]+\.\w{2,6})");
                sFile = m.Value;

                if (System.IO.File.Exists(sFile) == true)
                {
                    FileStream fsS = new FileStream(sFile, FileMode.Open, FileAccess.Read);
                    xmldocO.Load(fsS);
                    fsS.Close();
                    sX = "";
                        xmlnodeO = xmldocO.GetElementsByTagName(sKey);
                        // A file without the key is skipped with sX at "". If no file has the key,
                        // the result is "" when the last listed file exists and null otherwise,
                        // and null when Config.xml lists no OR entry.
                        if (xmlnodeO.Count == 0)
                        {
                            continue;
                        }

                        bF = true;
                    
                    // For
                    // <Objects><Page><Name>Login</Name><Button><Name>OK</Name></Button></Page></Objects>
                    // and key Button: j=0 gives "OK" and moves to Page, j=1 gives "Login>==>OK"
                    // and moves to Objects, and j=2 stops, returning "Login>==>OK".
                    for (int j = 0; j <= 10; j++)
                    {
                        // A key of Objects itself returns "" for the first file that has it.
                        if (sKey == "Objects")
                        {
                            break;
                        }
                        // Each step looks up the first element in the whole document with the
                        // current name, not the node reached before. An element with no child
                        // nodes makes Item(0) null, and the lookup throws.
                        xmlnodeO = xmldocO.GetElementsByTagName(sKey);
                        if (j == 0)
                        {
                            sX = xmlnodeO[0].ChildNodes.Item(0).InnerText.Trim();
                        }
                        else
                        {
                            sX = xmlnodeO[0].ChildNodes.Item(0).InnerText.Trim() + ">==>" + sX;
                        }
                       sKey = xmlnodeO[0].ParentNode.Name;
                    }
                    if (bF)
                    {
                        return sX;
                    }
                }
            }

            return sX;
        }
        /// <summary>
        /// Gives the same result as GetObjects for the same key.
        /// </summary>
        public string GetObjectString(string sKey)
        {
            return GetObjects(sKey);
        }
    }
}
