/*
 * Builds an HTML test report in memory from string templates kept in static fields. Each Pass,
 * Fail, Complete or ActionError call fills a row template by plain text replacement, appends the
 * row to sMidNew, and bumps one of three shared static counters. CreateDetails and CreateStatus
 * fill the header and summary templates in place, so they belong at the end of a run once the
 * counters are final. Screenshot overloads either capture the screen or copy a given image into
 * the folder held in TestData["REPORTPATH"], and link the row to that image by bare file name.
 * Failures inside recording become "Error On Action" rows, and when ExtremeTest.bShowErrorPopup is
 * set an Abort/Retry/Ignore dialog decides whether to stop, repeat or go on.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace TesterAt
{
    /// <summary>
    /// Every template, row buffer and counter is static, so all instances of this class add to one
    /// shared report; only the Support helper is per instance.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Helper used for screen captures and for the Ignore choice in the error dialogs.
        /// </summary>
        private Support sp = new Support();
        #region text_string

        /// <summary>
        /// Opening of the page, up to and including the body tag. The script shows a hidden image
        /// beside the hovered link, loads the URL passed in val, and scrolls to it; Release hides
        /// it again and clears its source. CreateDetails swaps the word Report, found here only in
        /// the title, for the test name.
        /// </summary>
        public static string initText = @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN""
<html>
<head>
<meta http-equiv=""Content-Type"" content=""text/html; charset=iso-8859-1"">
<title>Report</title>
<script>

function changeVisibility(elemnt,val) {
elemnt.nextSibling.style.visibility = ""visible"";
elemnt.nextSibling.src = val;

var rect = elemnt.getBoundingClientRect();
window.scrollTo(rect.right-10, document.body.scrollTop + rect.top-10)

}

function Release(elem) {
    elem.style.visibility = ""hidden"";   
    elem.src = """";
}
</script>
</head>

<body>
";

        /// <summary>
        /// Header table of run details; the my* words are placeholders that CreateDetails
        /// overwrites.
        /// </summary>
        public static string stabDetails = @"
<table width=""663"" height=""178"" border=""1"">
  <tr bgcolor=""#0099CC"">
    <td width=""90"" bordercolor=""#FFFFFF""><strong> Name  </strong></td>
    <td width=""557""> myTestName  </td>
  </tr>
  <tr bgcolor=""#66CCCC"">
    <td><strong>Path</strong></td>
    <td>myTestPath</td>
  </tr>
  <tr bgcolor=""#0099CC"">
    <td><strong>User </strong></td>
    <td>myUser </td>
  </tr>
  <tr bgcolor=""#66CCCC"">
    <td><strong>Machine</strong></td>
    <td>myMachine</td>
  </tr>
  <tr bgcolor=""#0099CC"">
    <td><strong>Start Time </strong></td>
    <td>myStart</td>
  </tr>
  <tr bgcolor=""#66CCCC"">
    <td><strong>End Time </strong></td>
    <td>myEnd</td>
  </tr>
</table>
 <p>&nbsp;</p>";

        /// <summary>
        /// Summary table whose myPass, myFail and myComplete placeholders CreateStatus fills from
        /// the counters.
        /// </summary>
        public static string sStatus = @" <table width=""178"" height=""78"" border=""1"">
  <tr bgcolor=""#0099CC"">
    <td width=""86""><strong>Pass</strong></td>
    <td width=""98""> <div align=""center"">myPass </div></td>
  </tr>
  <tr bgcolor=""#66CCCC"">
    <td><strong>Fail</strong></td>
    <td><div align=""center"">myFail</div></td>
  </tr>
  <tr bgcolor=""#0099CC"">
    <td><strong>Complete</strong></td>
    <td> <div align=""center"">myComplete </div></td>
  </tr>
</table>
 <p>&nbsp;</p>";

        /// <summary>
        /// Opens the step table and writes its header row, leaving the table open; slast later
        /// closes it.
        /// </summary>
        public static string sTab2 = @"<table width=""872"" height=""148"" border=""1"">
  <tr bgcolor=""#0099CC"">
    <th width=""125""><div align=""center"">Step Name </div></th>
    <th width=""368""> <div align=""center"">Description </div></th>
    <th width=""103""><div align=""center"">Actual</div></th>
    <th width=""96""><div align=""center"">Expected</div></th>
    <th width=""146""><div align=""center"">Status</div></th>
  </tr>
";

        /// <summary>
        /// Row template without a screenshot. STEP, DESC, ACTUAL, EXPECTED, RESULT and mycolor are
        /// replaced in each recording method.
        /// </summary>
        public static string sMid = "<tr bgcolor= \"mycolor\">\r\n    <td>STEP</td>\r\n    <td>DESC</td>\r\n    <td>ACTUAL</td>\r\n    <td>EXPECTED</td>\r\n    <td>RESULT</td>\r\n  </tr>";

        /// <summary>
        /// Row template with a screenshot link. The value attribute carries the image file name
        /// after "Screenshot" is replaced, and hovering passes it to changeVisibility. The img must
        /// follow the closing anchor tag with no whitespace between them, because the script
        /// reaches it through nextSibling and a text node there would break the lookup.
        /// </summary>
        public static string sMidSS = @"<tr bgcolor= ""mycolor"">
    <td>STEP</td>
    <td>DESC</td>
    <td>ACTUAL</td>
    <td>EXPECTED</td>
    <td>
    <a href="""" value=""Screenshot""
      onmouseover = ""changeVisibility(this,this.getAttribute('value'))""
     >
    RESULT
   </a><img  onmouseout = ""Release(this)""   id = ""place-holder-1"" style=""zindex: 100; visibility: hidden; position: absolute;"" />
</td>
  </tr>
";

        /// <summary>
        /// Closes the step table, the body and the html element opened by sTab2 and initText.
        /// </summary>
        public static string slast = "</table>\r\n</body>\r\n</html>\r\n";
        /// <summary>
        /// All filled rows, in the order they were recorded; each recording method appends exactly
        /// one row here on success.
        /// </summary>
        public static string sMidNew = "";
        #endregion

        public static string ReportPath = "";
        /// <summary>
        /// Counters for the summary table. ActionError also increments sFail, so error rows count
        /// as failures.
        /// </summary>
        public static int sPass = 0;
        public static int sFail = 0;
        public static int sComplete = 0;
        /// <summary>
        /// Fills the header table from TestData keys NAME, PATH, USER and START plus the machine
        /// name. The end time is taken when this runs, so call it when the run is over.
        /// </summary>
        public void CreateDetails()
        {
            // Changes the page title to the test name; this rewrites the static initText itself.
            initText = initText.Replace("Report", ExtremeTest.TestData["NAME"].ToString());
            string rep = "";
            string machine = System.Environment.MachineName;
            rep = stabDetails.Replace("myTestName", ExtremeTest.TestData["NAME"].ToString());
            rep = rep.Replace("myTestPath", ExtremeTest.TestData["PATH"].ToString());
            rep = rep.Replace("myUser", ExtremeTest.TestData["USER"].ToString());
            rep = rep.Replace("myMachine", machine);
            rep = rep.Replace("myStart", ExtremeTest.TestData["START"].ToString());
            rep = rep.Replace("myEnd", DateTime.Now.ToString());
            // The filled text replaces the template, so a later call finds no placeholders and
            // changes nothing further.
            stabDetails = rep;
        }

        /// <summary>
        /// Writes the current counter values into the summary table; rows recorded afterwards do
        /// not change it, because the placeholders are consumed here.
        /// </summary>
        public void CreateStatus()
        {
            string rep = "";
            // Each count is padded with one space on each side, for example 3 becomes " 3 ".
            rep = sStatus.Replace("myPass", " " + sPass.ToString() + " ");
            rep = rep.Replace("myFail", " " + sFail.ToString() + " ");
            rep = rep.Replace("myComplete", " " + sComplete.ToString() + " ");
            sStatus = rep;
        }

        /// <summary>
        /// Makes and returns a new numbered run folder under the configured report root and the
        /// test name. For example, with root C:\R and NAME "Login.xml", the base is C:\R\Login. If
        /// that base holds Rep1 and Rep3, the result is C:\R\Login\Rep4. Returns an empty string
        /// when no root could be read.
        /// </summary>
        public string CreateNewRepFolder()
        {
            string repPath = GetReportPath();
            // GetReportPath has already shown a message and set ExtremeTest.isEnd, so no folder is
            // made.
            if (repPath == "") return repPath;
            repPath = repPath + "\\" + Path.GetFileNameWithoutExtension(ExtremeTest.TestData["NAME"].ToString());
            bool bexists = Directory.Exists(repPath);
            // CreateDirectory does nothing when the folder already exists, so the base folder is
            // reused across runs.
            Directory.CreateDirectory(repPath);
            DirectoryInfo di = new DirectoryInfo(repPath);

            // Only direct children whose names start with Rep are numbered; deeper folders are
            // ignored.
            string[] arr = Directory.GetDirectories(repPath, "Rep*",
                                     SearchOption.TopDirectoryOnly);
            int actNo = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                string name = arr[i].ToString();
                DirectoryInfo dir = new DirectoryInfo(name);
                string d = dir.Name;
                // Drops the three-letter prefix, so "Rep12" gives "12" and "Rep" alone gives an
                // empty string.
                string name2 = d.Substring(3);
                int res;
                // When parsing fails, for example for "Report" or "Rep_old", res is 0 and the
                // highest number stays unchanged.
                int.TryParse(name2, out res);
                if (res > actNo) actNo = res;
            }
            // With no numbered folders actNo stays 0, so the first run folder is Rep1.
            string newPath = repPath + "\\Rep" + (actNo + 1);
            Directory.CreateDirectory(newPath);
            return newPath;
        }
        /// <summary>
        /// Reads the report root from Config.xml in the folder given by TestData["PATH"], taking
        /// the inner XML of the first Report element. Any failure yields an empty string and ends
        /// the run.
        /// </summary>
        public string GetReportPath()
        {
            string rPath = "";
            try
            {
                XmlDataDocument doc = new XmlDataDocument();
                XmlNodeList list;
                string tags = "Report";
                string conPath = ExtremeTest.TestData["PATH"].ToString();

                FileStream fs = new FileStream(conPath + "\\Config.xml", FileMode.Open,
                   FileAccess.Read);

                doc.Load(fs);
                fs.Close();
                list = doc.GetElementsByTagName(tags);
                // If Config.xml has no Report element the indexer returns null, and reading
                // InnerXml then throws; the catch below handles that like a missing file.
                rPath = list[0].InnerXml;
            }
            catch
            {
                MessageBox.Show("Please configure report path before proceeding further");
                // Signals the test engine to stop; the caller still receives an empty string.
                ExtremeTest.isEnd = true;
            }
            return rPath;
        }
        /// <summary>
        /// Records a failed step with no actual or expected values. The row is appended only after
        /// every replacement succeeds, so an exception leaves no partial row and no count change.
        /// </summary>
        public void Fail(string Step, string Description)
        {
            try
            {
                 string rep = "";
                 rep = sMid.Replace("STEP", Step);
                 rep = rep.Replace("DESC", Description);
                 rep = rep.Replace("ACTUAL", "---");
                 rep = rep.Replace("EXPECTED", "---");
                 rep = rep.Replace("RESULT", "Fail");
                 rep = rep.Replace("mycolor", "#FA6969");
                 sMidNew += rep;
                 sFail++;
            }
            catch (Exception e)
            {
                // Errors from every recording method are logged under the step name "Fail", with
                // the file and line text from StackTrace as the description.
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    // The dialog is owned by a new topmost form, so it appears above the
                    // application under test. StackTrace runs here and again in each branch, and
                    // with popups on each call also runs LaunchTab.
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        // Each branch first logs an error row, which adds one to sFail, and then
                        // acts. Abort interrupts the script engine.
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        // Retry calls the same overload again with the same arguments; another
                        // failure shows the dialog again and logs a further error row.
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Fail(Step, Description);
                            break;
                        // Ignore hands control to Support.Ignore after logging the error.
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    // With popups off the error is only logged, and the run continues.
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Failed step; when b is true a screenshot is captured into the report folder and linked
        /// from the row, otherwise a plain row is written.
        /// </summary>
        public void Fail(string Step, string Description, bool b)
        {
            try
            {
                if (b)
                {
                    // Screenshot names come from the current time with a 12-hour clock and an
                    // AM/PM marker, so two captures in the same second get the same name.
                    string fileName = String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
                    // The file is written into the folder from TestData["REPORTPATH"], and the
                    // link uses only its file name, so the image must sit in the same folder as
                    // the report page.
                    sp.CaptureScreenBitmap(@ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                    string rep = "";
                    rep = sMidSS.Replace("STEP", Step);
                    rep = rep.Replace("DESC", Description);
                    rep = rep.Replace("ACTUAL", "---");
                    rep = rep.Replace("EXPECTED", "---");
                    rep = rep.Replace("RESULT", "Fail");
                    rep = rep.Replace("mycolor", "#FA6969");
                    // Puts the image file name into the value attribute that the hover script
                    // loads.
                    rep = rep.Replace("Screenshot", fileName);
                    sMidNew += rep;
                    sFail++;

                }
                else
                {
                    // Without a screenshot this delegates to the two-argument Fail, which has its
                    // own error handling.
                    Fail(Step, Description);
                }
            }
            catch (Exception e)
            {
                // Same dialog and logging as the two-argument overload, but Retry repeats this
                // overload, including a fresh capture.
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Fail(Step, Description, b);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Failed step that links an existing image. The image is first copied into the report
        /// folder, overwriting any file of the same name.
        /// </summary>
        public void Fail(string Step, string Description, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);
                // Copyfile reports its own errors in a message box and does not throw, so the row
                // is added even when the copy fails.
                Copyfile(@ScreenShotPath, @ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                string rep = "";
                rep = sMidSS.Replace("STEP", Step);
                rep = rep.Replace("DESC", Description);
                rep = rep.Replace("ACTUAL", "---");
                rep = rep.Replace("EXPECTED", "---");
                rep = rep.Replace("RESULT", "Fail");
                rep = rep.Replace("mycolor", "#FA6969");
                rep = rep.Replace("Screenshot", fileName);
                sMidNew += rep;
                sFail++;
            }
            catch (Exception e)
            {
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Fail(Step, Description, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }

        }

        /// <summary>
        /// Failed step with actual and expected values and no screenshot. It has no error handling
        /// of its own, so exceptions reach the caller.
        /// </summary>
        public void Fail(string Step, string Description, string sAct, string sExp)
        {

            string rep = "";


            rep = sMid.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", sAct);
            rep = rep.Replace("EXPECTED", sExp);
            rep = rep.Replace("RESULT", "Fail");
            rep = rep.Replace("mycolor", "#FA6969");
            sMidNew += rep;
            sFail++;
        }

        /// <summary>
        /// Failed step with actual and expected values, optionally captured; the false case falls
        /// back to the unprotected four-argument Fail.
        /// </summary>
        public void Fail(string Step, string Description, string sAct, string sExp, bool b)
        {
            try
            {
                if (b)
                {
                    string fileName = String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
                    sp.CaptureScreenBitmap(@ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                    string rep = "";
                    rep = sMidSS.Replace("STEP", Step);
                    rep = rep.Replace("DESC", Description);
                    rep = rep.Replace("ACTUAL", sAct);
                    rep = rep.Replace("EXPECTED", sExp);
                    rep = rep.Replace("RESULT", "Fail");
                    rep = rep.Replace("mycolor", "#FA6969");
                    rep = rep.Replace("Screenshot", fileName);
                    sMidNew += rep;
                    sFail++;

                }
                else
                {
                    // An exception thrown in this delegated call is still caught by the
                    // surrounding try, and Retry then calls this overload again.
                    Fail(Step, Description, sAct, sExp);
                }
            }
            catch (Exception e)
            {
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Fail(Step, Description, sAct, sExp, b);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Failed step with actual and expected values and an existing image copied into the report
        /// folder.
        /// </summary>
        public void Fail(string Step, string Description, string sAct, string sExp, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);
                // The source keeps its file name, so a second image with the same name from
                // another folder replaces the first in the report folder.
                Copyfile(@ScreenShotPath, @ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);

                string rep = "";
                rep = sMidSS.Replace("STEP", Step);
                rep = rep.Replace("DESC", Description);
                rep = rep.Replace("ACTUAL", sAct);
                rep = rep.Replace("EXPECTED", sExp);
                rep = rep.Replace("RESULT", "Fail");
                rep = rep.Replace("mycolor", "#FA6969");
                rep = rep.Replace("Screenshot", fileName);
                sMidNew += rep;
                sFail++;
            }
            catch (Exception e)
            {
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Fail(Step, Description, sAct, sExp, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Logs a step that could not be carried out. It uses its own row color and counts as a
        /// failure; the other recording methods call it from their error handlers.
        /// </summary>
        public void ActionError(string Step, string Description)
        {
            string rep = "";
            rep = sMid.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", "---");
            rep = rep.Replace("EXPECTED", "---");
            rep = rep.Replace("RESULT", "Error On Action");
            rep = rep.Replace("mycolor", "#FF4F4C");
            sMidNew += rep;
            sFail++;
        }

        /// <summary>
        /// Builds the error location text from ExtremeTest's current file and line, for example
        /// "Error at Line: 12 File: a.cs". With popups enabled it also calls LaunchTab on that
        /// file.
        /// </summary>
        public string StackTrace()
        {
            // A fresh ExtremeTest instance is created on every call; the file and line themselves
            // come from its static fields.
            ExtremeTest cc = new ExtremeTest();
            
            string file = ExtremeTest.CurrentFile;

            string line = ExtremeTest.CurrentLine;

            string stTrace = "Error at Line: " + line + " File: " + file;
            if (ExtremeTest.bShowErrorPopup)
                cc.LaunchTab(file);
            return stTrace;
        }

        /// <summary>
        /// Passed step with no values or screenshot; the row color differs from fail, error and
        /// complete rows.
        /// </summary>
        public void Pass(string Step, string Description)
        {
            string rep = "";
            rep = sMid.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", "---");
            rep = rep.Replace("EXPECTED", "---");
            rep = rep.Replace("RESULT", "Pass");
            rep = rep.Replace("mycolor", "#4CBA6F");
            sMidNew += rep;
            sPass++;
        }

        /// <summary>
        /// Passed step showing the given actual and expected text as is.
        /// </summary>
        public void Pass(string Step, string Description, string sAct, string sExp)
        {
            string rep = "";
            rep = sMid.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", sAct);
            rep = rep.Replace("EXPECTED", sExp);
            rep = rep.Replace("RESULT", "Pass");
            rep = rep.Replace("mycolor", "#4CBA6F");
            sMidNew += rep;
            sPass++;
        }

        /// <summary>
        /// Passed step, optionally captured. None of the Pass overloads catch exceptions, so a
        /// failed capture reaches the caller and no row is added.
        /// </summary>
        public void Pass(string Step, string Description, bool b)
        {
            if(b)
            {
                string fileName = String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
                sp.CaptureScreenBitmap(@ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                string rep = "";
                rep = sMidSS.Replace("STEP", Step);
                rep = rep.Replace("DESC", Description);
                rep = rep.Replace("ACTUAL", "---");
                rep = rep.Replace("EXPECTED", "---");
                rep = rep.Replace("RESULT", "Pass");
                rep = rep.Replace("mycolor", "#4CBA6F");
                rep = rep.Replace("Screenshot", fileName);
                sMidNew += rep;
                sPass++;
            }
            else
            {
                // Falls back to the plain two-argument Pass.
                Pass(Step, Description);
            }
           
        }

        /// <summary>
        /// Passed step linking a copy of an existing image; a failed copy shows a message box but
        /// still writes the row.
        /// </summary>
        public void Pass(string Step, string Description, string ScreenShotPath)
        {
            string fileName = Path.GetFileName(ScreenShotPath);
            Copyfile(@ScreenShotPath, @ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);

            string rep = "";
            rep = sMidSS.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", "---");
            rep = rep.Replace("EXPECTED", "---");
            rep = rep.Replace("RESULT", "Pass");
            rep = rep.Replace("mycolor", "#4CBA6F");
            rep = rep.Replace("Screenshot", fileName);
            sMidNew += rep;
            sPass++;
        }

        /// <summary>
        /// Passed step with actual and expected values; when b is false it writes the same row as
        /// the four-argument Pass.
        /// </summary>
        public void Pass(string Step, string Description, string sAct, string sExp, bool b)
        {
            if (b)
            {
                string fileName = String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
                sp.CaptureScreenBitmap(@ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                string rep = "";
                rep = sMidSS.Replace("STEP", Step);
                rep = rep.Replace("DESC", Description);
                rep = rep.Replace("ACTUAL", sAct);
                rep = rep.Replace("EXPECTED", sExp);
                rep = rep.Replace("RESULT", "Pass");
                rep = rep.Replace("mycolor", "#4CBA6F");
                rep = rep.Replace("Screenshot", fileName);
                sMidNew += rep;
                sPass++;
            }
            else
            {
                Pass(Step, Description, sAct, sExp);
            }
        }

        /// <summary>
        /// Passed step with actual and expected values and a copied image, referenced in the row by
        /// file name only.
        /// </summary>
        public void Pass(string Step, string Description, string sAct, string sExp, string ScreenShotPath)
        {
            string fileName = Path.GetFileName(ScreenShotPath);
            Copyfile(@ScreenShotPath, @ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);

            string rep = "";
            rep = sMidSS.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", sAct);
            rep = rep.Replace("EXPECTED", sExp);
            rep = rep.Replace("RESULT", "Pass");
            rep = rep.Replace("mycolor", "#4CBA6F");
            rep = rep.Replace("Screenshot", fileName);
            sMidNew += rep;
            sPass++;
        }

        /// <summary>
        /// Records a step whose result is neither pass nor fail and increments sComplete.
        /// </summary>
        public void Complete(string Step, string Description)
        {

            string rep = "";
            rep = sMid.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", "---");
            rep = rep.Replace("EXPECTED", "---");
            rep = rep.Replace("RESULT", "Complete");
            rep = rep.Replace("mycolor", "#A7ADB0");
            sMidNew += rep;
            sComplete++;
        }

        /// <summary>
        /// Complete row with an optional capture. Unlike Pass, it catches errors and handles them
        /// through the dialog.
        /// </summary>
        public void Complete(string Step, string Description, bool b)
        {
            try
            {
                if (b)
                {
                    string fileName = String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
                    sp.CaptureScreenBitmap(@ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                    string rep = "";
                    rep = sMidSS.Replace("STEP", Step);
                    rep = rep.Replace("DESC", Description);
                    rep = rep.Replace("ACTUAL", "---");
                    rep = rep.Replace("EXPECTED", "---");
                    rep = rep.Replace("RESULT", "Complete");
                    rep = rep.Replace("mycolor", "#A7ADB0");
                    rep = rep.Replace("Screenshot", fileName);
                    sMidNew += rep;
                    sComplete++;

                }
                else
                {
                    Complete(Step, Description);
                }
            }
            catch (Exception e)
            {
                // Errors here are still logged under "Fail" and counted in sFail, not in
                // sComplete.
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Complete(Step, Description, b);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Complete row that copies an existing image into the report folder and links it.
        /// </summary>
        public void Complete(string Step, string Description, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);
                Copyfile(@ScreenShotPath, @ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);

                string rep = "";
                rep = sMidSS.Replace("STEP", Step);
                rep = rep.Replace("DESC", Description);
                rep = rep.Replace("ACTUAL", "---");
                rep = rep.Replace("EXPECTED", "---");
                rep = rep.Replace("RESULT", "Complete");
                rep = rep.Replace("mycolor", "#A7ADB0");
                rep = rep.Replace("Screenshot", fileName);
                sMidNew += rep;
                sComplete++;
            }
            catch (Exception e)
            {
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Complete(Step, Description, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Complete row with actual and expected values and no error handling of its own.
        /// </summary>
        public void Complete(string Step, string Description, string sAct, string sExpec)
        {

            string rep = "";

            rep = sMid.Replace("STEP", Step);
            rep = rep.Replace("DESC", Description);
            rep = rep.Replace("ACTUAL", sAct);
            rep = rep.Replace("EXPECTED", sExpec);
            rep = rep.Replace("RESULT", "Complete");
            rep = rep.Replace("mycolor", "#A7ADB0");
            sMidNew += rep;
            sComplete++;
        }

        /// <summary>
        /// Complete row with actual and expected values and an optional capture; the false case
        /// delegates to the four-argument Complete inside this try.
        /// </summary>
        public void Complete(string Step, string Description, string sAct, string sExpec, bool b)
        {
            try
            {
                if (b)
                {
                    string fileName = String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
                    sp.CaptureScreenBitmap(@ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);
                    string rep = "";
                    rep = sMidSS.Replace("STEP", Step);
                    rep = rep.Replace("DESC", Description);
                    rep = rep.Replace("ACTUAL", sAct);
                    rep = rep.Replace("EXPECTED", sExpec);
                    rep = rep.Replace("RESULT", "Complete");
                    rep = rep.Replace("mycolor", "#A7ADB0");
                    rep = rep.Replace("Screenshot", fileName);
                    sMidNew += rep;
                    sComplete++;

                }
                else
                {
                    Complete(Step, Description, sAct, sExpec);
                }
            }
            catch (Exception e)
            {
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Complete(Step, Description, sAct, sExpec, b);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Complete row with actual and expected values and a copied image; Retry repeats the copy
        /// and the row.
        /// </summary>
        public void Complete(string Step, string Description, string sAct, string sExpec, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);
                Copyfile(@ScreenShotPath, @ExtremeTest.TestData["ReportPath".ToUpper()].ToString() + "\\" + fileName);

                string rep = "";
                rep = sMidSS.Replace("STEP", Step);
                rep = rep.Replace("DESC", Description);
                rep = rep.Replace("ACTUAL", sAct);
                rep = rep.Replace("EXPECTED", sExpec);
                rep = rep.Replace("RESULT", "Complete");
                rep = rep.Replace("mycolor", "#A7ADB0");
                rep = rep.Replace("Screenshot", fileName);
                sMidNew += rep;
                sComplete++;
            }
            catch (Exception e)
            {
                string emessage = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            ActionError(emessage, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(emessage, StackTrace());
                            Complete(Step, Description, sAct, sExpec, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(emessage, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(emessage, StackTrace());
                }
            }
        }

        /// <summary>
        /// Copies a screenshot into the report folder for the overloads that take a path. Failures
        /// are shown to the user and go no further.
        /// </summary>
        private void Copyfile(string sourceFile, string destFile)
        {
            try
            {
                // The third argument allows an existing file of the same name to be overwritten.
                File.Copy(sourceFile, destFile, true);


            }
            catch (Exception e)
            {
                // Shows the full exception text, including its stack, in a plain message box with
                // no Abort, Retry or Ignore choice.
                MessageBox.Show(e.ToString());
            }
        }
    }
}
