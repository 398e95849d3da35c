/*
 * Builds an HTML test report out of static string templates whose placeholder words are swapped in
 * with string.Replace. Pass, Fail, Complete and ActionError each fill one step row, append it to
 * the shared sMidNew text and raise the matching counter. The screenshot variants first capture
 * the screen, or copy a given image, into the folder stored under REPORTPATH in TestData_Nested,
 * and then use the hover row template. CreateDetails and CreateStatus fill the header tables from
 * test data and the counters, so the totals cover only rows logged before CreateStatus runs.
 * Several overloads route exceptions to an Abort/Retry/Ignore dialog that can interrupt the script
 * engine.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ClearScript;
using System.Xml;

namespace TesterAt
{
    /// <summary>
    /// All report text and counters live in static fields, so every instance writes into the same
    /// rows and totals; only sp belongs to one instance.
    /// </summary>
    class Report_Nested
    {
        /// <summary>
        /// Helper used for screen capture and for the Ignore choice of the error dialog.
        /// </summary>
        Support sp = new Support();

        /// <summary>
        /// Opening of the HTML document, up to the body tag. Its script shows the hidden img that
        /// follows a hovered link, points it at the link's value and scrolls there. Release hides
        /// the img and clears it on mouse-out. CreateDetails rewrites the word Report in the title
        /// with the test name.
        /// </summary>
        public static string initText =
"<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"\r\n" +
"<html>\r\n" +
"<head>\r\n" +
"<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">\r\n" +
"<title>Report</title>\r\n" +
"<script>\r\n" +
"\r\n" +
"function changeVisibility(elemnt,val) {\r\n" +
"elemnt.nextSibling.style.visibility = \"visible\";\r\n" +
"elemnt.nextSibling.src = val;\r\n" +
"\r\n" +
"var rect = elemnt.getBoundingClientRect();\r\n" +
"window.scrollTo(rect.right-10, document.body.scrollTop + rect.top-10)\r\n" +
"\r\n" +
"}\r\n" +
"\r\n" +
"function Release(elem) {\r\n" +
"    elem.style.visibility = \"hidden\";   \r\n" +
"    elem.src = \"\";\r\n" +
"}\r\n" +
"</script>\r\n" +
"</head>\r\n" +

"\r\n" +
"<body>\r\n";

        /// <summary>
        /// Test detail table. Each word starting with my is a placeholder that CreateDetails
        /// replaces, and the field is then overwritten with the filled copy.
        /// </summary>
        public static string stabDetails =
"\r\n<table width=\"663\" height=\"178\" border=\"1\">\r\n" +
"  <tr bgcolor=\"#0099CC\">\r\n" +
"    <td width=\"90\" bordercolor=\"#FFFFFF\"><strong> Name  </strong></td>\r\n" +
"    <td width=\"557\"> myTestName  </td>\r\n" +

"  </tr>\r\n" +
"  <tr bgcolor=\"#66CCCC\">\r\n" +
"    <td><strong>Path</strong></td>\r\n" +
"    <td>myTestPath</td>\r\n" +
"  </tr>\r\n" +
"  <tr bgcolor=\"#0099CC\">\r\n" +
"    <td><strong>User </strong></td>\r\n" +
"    <td>myUser </td>\r\n" +
"  </tr>\r\n" +
"  <tr bgcolor=\"#66CCCC\">\r\n" +
"    <td><strong>Machine</strong></td>\r\n" +
"    <td>myMachine</td>\r\n" +
"  </tr>\r\n" +
"  <tr bgcolor=\"#0099CC\">\r\n" +
"    <td><strong>Start Time </strong></td>\r\n" +
"    <td>myStart</td>\r\n" +
"  </tr>\r\n" +
"  <tr bgcolor=\"#66CCCC\">\r\n" +
"    <td><strong>End Time </strong></td>\r\n" +
"    <td>myEnd</td>\r\n" +
"  </tr>\r\n" +
"</table>\r\n" +
" <p>&nbsp;</p>";

        /// <summary>
        /// Totals table with myPass, myFail and myComplete placeholders, filled by CreateStatus.
        /// </summary>
        public static string sStatus =
" <table width=\"178\" height=\"78\" border=\"1\">\r\n" +
"  <tr bgcolor=\"#0099CC\">\r\n" +
"    <td width=\"86\"><strong>Pass</strong></td>\r\n" +
"    <td width=\"98\"> <div align=\"center\">myPass </div></td>\r\n" +
"  </tr>\r\n" +
"  <tr bgcolor=\"#66CCCC\">\r\n" +
"    <td><strong>Fail</strong></td>\r\n" +
"    <td><div align=\"center\">myFail</div></td>\r\n" +
"  </tr>\r\n" +
"  <tr bgcolor=\"#0099CC\">\r\n" +
"    <td><strong>Complete</strong></td>\r\n" +
"    <td> <div align=\"center\">myComplete </div></td>\r\n" +
"  </tr>\r\n" +
"</table>\r\n" +
" <p>&nbsp;</p>";


        /// <summary>
        /// Opens the step table with its header row. It has no closing tag; slast supplies that
        /// after the rows.
        /// </summary>
        public static string sTab2 = "<table width=\"872\" height=\"148\" border=\"1\">" + "\r\n" +
"  <tr bgcolor=\"#0099CC\">\r\n" +
"    <th width=\"125\"><div align=\"center\">Step Name </div></th>\r\n" +
"    <th width=\"368\"> <div align=\"center\">Description </div></th>\r\n" +
"    <th width=\"103\"><div align=\"center\">Actual</div></th>\r\n" +
"    <th width=\"96\"><div align=\"center\">Expected</div></th>\r\n"+
"    <th width=\"146\"><div align=\"center\">Status</div></th>\r\n" +
"  </tr>\r\n";
        
        /// <summary>
        /// Template for one step row without a screenshot. STEP, DESC, ACTUAL, EXPECTED, RESULT and
        /// mycolor are replaced for each row.
        /// </summary>
        public static string sMid = "<tr bgcolor= \"mycolor\">\r\n" +
"    <td>STEP</td>\r\n" +
"    <td>DESC</td>\r\n" +
"    <td>ACTUAL</td>\r\n" +
"    <td>EXPECTED</td>\r\n" +
"    <td>RESULT</td>\r\n" +
"  </tr>";
        
        /// <summary>
        /// Row with a screenshot. The word Screenshot in the link's value is replaced with the
        /// image file name, which must sit in the same folder as the HTML file so the relative src
        /// resolves. The img must stay directly after the a element, with no space between them,
        /// because the script reaches it through nextSibling.
        /// </summary>
        public static string sMidSS = "<tr bgcolor= \"mycolor\">\r\n" +
"    <td>STEP</td>\r\n" +
"    <td>DESC</td>\r\n" +
"    <td>ACTUAL</td>\r\n" +
"    <td>EXPECTED</td>\r\n" +

"    <td>\r\n" +
"    <a href=\"\" value=\"Screenshot\"\r\n" +
"      onmouseover = \"changeVisibility(this,this.getAttribute('value'))\"\r\n" +
"     >\r\n" +
"    RESULT\r\n" +
"   </a><img  onmouseout = \"Release(this)\"   id = \"place-holder-1\" style=\"zindex: 100; visibility: hidden; position: absolute;\" />\r\n" +
"</td>\r\n" +
"  </tr>\r\n";
	
        /// <summary>
        /// Closes the step table, the body and the document.
        /// </summary>
        public static string slast = "</table>\r\n</body>\r\n</html>\r\n";

        /// <summary>
        /// Every filled row is appended here in call order; nothing in this class removes text from
        /// it.
        /// </summary>
        public static string sMidNew = "";

        public static string ReportPath = "";

        /// <summary>
        /// Row counters read by CreateStatus. ActionError also raises sFail, so error rows count
        /// toward the Fail total.
        /// </summary>
        public static int sPass = 0;

        public static int sFail = 0;

        public static int sComplete = 0;

        /// <summary>
        /// Fills the header pieces from TestData_Nested, which must hold NAME, PATH, USER and
        /// START; a missing key fails the lookup. End Time is the clock at the moment of this call,
        /// so it belongs at the end of a run. Because stabDetails is overwritten with its filled
        /// copy, its placeholders are gone after the first call, and later calls leave it
        /// unchanged.
        /// </summary>
        public void CreateDetails()
        {
            // Replaces every occurrence of Report in the opening markup; in that text the word
            // appears only inside the title element.
            initText = initText.Replace("Report", ExtremeTest.TestData_Nested["NAME"].ToString());
            string sreport = "";
            string machine = System.Environment.MachineName;

            sreport = stabDetails.Replace("myTestName", ExtremeTest.TestData_Nested["NAME"].ToString());
            sreport = sreport.Replace("myTestPath", ExtremeTest.TestData_Nested["PATH"].ToString());
            sreport = sreport.Replace("myUser", ExtremeTest.TestData_Nested["USER"].ToString());
            sreport = sreport.Replace("myMachine", machine);
            sreport = sreport.Replace("myStart", ExtremeTest.TestData_Nested["START"].ToString());
            // The end time comes from the current clock rather than from the test data.
            sreport = sreport.Replace("myEnd", System.DateTime.Now.ToString());
            stabDetails = sreport;
        }

        /// <summary>
        /// Writes the current counters into the totals table, with a space on each side of every
        /// number. Like CreateDetails, it overwrites its template, so the counts are fixed at the
        /// first call.
        /// </summary>
        public void CreateStatus()
        {
            string sreport = "";
            sreport = sStatus.Replace("myPass", " " + sPass.ToString() + " ");
            sreport = sreport.Replace("myFail", " " + sFail.ToString() + " ");
            sreport = sreport.Replace("myComplete", " " + sComplete.ToString() + " ");
            sStatus = sreport;
        }

        /// <summary>
        /// Creates and returns a new folder named Rep plus the next number, under base\NAME, where
        /// base is read from Config.xml. Example: with Rep1, Rep3 and Report already present, the
        /// suffixes parse to 1, 3 and 0 ("ort" is not a number). The maximum is 3, so Rep4 is
        /// created. With no Rep folders, the first one is Rep1.
        /// </summary>
        public string CreateNewRepFolder()
        {
            string sReportPath = GetReportPath();
            sReportPath = sReportPath + @"\"+ ExtremeTest.TestData_Nested["NAME"];

            bool exists = Directory.Exists(sReportPath);
            // CreateDirectory does nothing when the folder already exists, so this only makes sure
            // the parent is there before it is listed.
            Directory.CreateDirectory(sReportPath);

            DirectoryInfo dirInfo = new DirectoryInfo(sReportPath);

            // Only direct children whose names start with Rep are considered.
            string[] allFolders = Directory.GetDirectories(sReportPath, "Rep*", SearchOption.TopDirectoryOnly);
            int maxfolder = 0;
            for (int i = 0; i < allFolders.Length; i++)
            {
                String fulldir = allFolders[i].ToString();
                String dir = new DirectoryInfo(fulldir).Name;
                // Drops the three-letter prefix; the rest is treated as the folder number.
                String ss = dir.Substring(3);
                int fb;
                // TryParse sets fb to 0 when the suffix is not a number, so such folders never
                // raise the maximum.
                int.TryParse(ss, out fb);
                if (fb > maxfolder)
                    maxfolder = fb;
            }

            // Numbering continues after the highest number found, not after the folder count, so
            // gaps in the sequence stay.
            string NewFolderName = sReportPath + @"\Rep" + (maxfolder+1).ToString();

            Directory.CreateDirectory(NewFolderName);

                
            return NewFolderName;
      
        }

        /// <summary>
        /// Reads the base report folder from Config.xml inside the folder stored under PATH in
        /// TestData_Nested. The result is the InnerXml of the first Report element, so markup or
        /// escaped characters inside it come back as written. When no such element exists, the
        /// indexer gives null and the property access throws.
        /// </summary>
        public string GetReportPath()
        {
            var doc = new XmlDataDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched.
            doc.XmlResolver = null;
            XmlNodeList xn;
            string findxml = "Report";

            string mypath = ExtremeTest.TestData_Nested["PATH"].ToString();
                // The file is opened read-only; a missing Config.xml makes this constructor throw
                // to the caller.
                FileStream fs = new FileStream(mypath + @"\Config.xml", FileMode.Open, FileAccess.Read);
                doc.Load(fs);
                fs.Close();
                xn = doc.GetElementsByTagName(findxml);
                return xn[0].InnerXml;
        }

        /// <summary>
        /// Logs a failed step without actual or expected values, so those cells show ---. An
        /// exception here goes to the shared handling below, which records an error row instead.
        /// </summary>
        public void Fail(string Step, string Description)
        {
            try
            {
                string addStep = "";
                
                
                // Each Replace runs over the text built so far. A Step or Description that
                // contains a later placeholder word, such as DESC or RESULT, is rewritten as well.
                addStep = sMid.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", "---");
                addStep = addStep.Replace("EXPECTED", "---");
                addStep = addStep.Replace("RESULT", "Fail");
                addStep = addStep.Replace("mycolor", "#FA6969");

                // The row is appended first and then counted, which keeps the row text and sFail
                // in step.
                sMidNew+=addStep;
                sFail++;
               
            }
            catch (Exception e)
            {
                // This text goes into the Step column of the error row, with the script stack
                // trace as its description.
                string message = "Fail";
                // With popups on, the user decides how the run goes on; otherwise the error is
                // only recorded and the run continues.
                if (ExtremeTest.bShowErrorPopup)
                {
                    // A new topmost Form is passed as owner so the dialog appears above other
                    // windows. StackTrace is called again for each ActionError below, so the
                    // engine is queried afresh every time.
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    // The name of the pressed button is matched as text against the three choices.
                    switch (result1.ToString())
                    {
                        case "Abort":
                            // Abort records the error, then asks the script engine to stop the
                            // running script.
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            // Retry records the error and calls the same overload again with the
                            // same arguments. Each retry that fails adds another error row and
                            // shows another dialog.
                            Fail(Step, Description);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            // Ignore records the error and hands control to sp.Ignore.
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    // Without popups, the error row is the only record of the exception.
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// When b is true, captures the screen into the REPORTPATH folder and logs a Fail row whose
        /// result links to that image. When b is false, falls back to the two-argument Fail.
        /// Exceptions get the same dialog handling as the other Fail overloads, and Retry repeats
        /// this call.
        /// </summary>
        public void Fail(string Step, string Description, bool b)
        {
            try
            {

                if (b == true)
                {
                    // The name is built from the current time using a 12-hour clock, an AM/PM
                    // marker and one-second resolution, so two captures in the same second get the
                    // same name. For a capture at 3:05:09 in the afternoon, the time part reads
                    // 03-05-09-PM.
                    string filename = string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);

                    // The key looked up is REPORTPATH, the upper-case form of the literal.
                    sp.CaptureScreenBitmap(ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + filename);

                    string addStep = "";


                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", "---");
                    addStep = addStep.Replace("EXPECTED", "---");
                    addStep = addStep.Replace("RESULT", "Fail");
                    addStep = addStep.Replace("mycolor", "#FA6969");
                    // Screenshot is replaced last, after the other placeholders, which turns the
                    // link value into the image file name.
                    addStep = addStep.Replace("Screenshot", filename);

                    sMidNew += addStep;
                    sFail++;
                   
                }
                else
                {
                    // When b is false, no capture is made; the plain row comes from the
                    // two-argument overload, which has its own error handling.
                    Fail(Step, Description); 
                }
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Fail(Step, Description,b);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }  
        }


        /// <summary>
        /// Copies an existing image into the REPORTPATH folder under its own file name, replacing
        /// any file with that name, and logs a Fail row linked to it. Copyfile reports copy errors
        /// itself, so the row is added even when the copy did not succeed.
        /// </summary>
        public void Fail(string Step, string Description, string ScreenShotPath)
        {
            try
            {
                // Only the file name goes into the link, because the copy lands in the REPORTPATH
                // folder.
                string fileName = Path.GetFileName(ScreenShotPath);

                Copyfile(ScreenShotPath, ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + fileName);

                    string addStep = "";


                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", "---");
                    addStep = addStep.Replace("EXPECTED", "---");
                    addStep = addStep.Replace("RESULT", "Fail");
                    addStep = addStep.Replace("mycolor", "#FA6969");
                    addStep = addStep.Replace("Screenshot", fileName);

                    sMidNew += addStep;
                    sFail++;
                   
                
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Fail(Step, Description,ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// Fail row with actual and expected values. This overload has no catch, so an exception
        /// here goes to the caller rather than to the dialog.
        /// </summary>
        public void Fail(string Step, string Description, string sAct, string sExp)
        {
            
              string addStep = "";
                
                addStep = sMid.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", sAct);
                addStep = addStep.Replace("EXPECTED", sExp);
                addStep = addStep.Replace("RESULT", "Fail");
                addStep = addStep.Replace("mycolor", "#FA6969");

                sMidNew+=addStep;
                sFail++;
                
        }

        /// <summary>
        /// Screenshot version of the four-value Fail. When b is false, it delegates to that
        /// overload, which has no catch of its own, so its exceptions reach this method's handler.
        /// </summary>
        public void Fail(string Step, string Description, string sAct, string sExp,bool b )
        {
            try
            {
                if (b == true)
                {
                    string filename = string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);

                    sp.CaptureScreenBitmap(ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + filename);

                    string addStep = "";

                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", sAct);
                    addStep = addStep.Replace("EXPECTED", sExp);
                    addStep = addStep.Replace("RESULT", "Fail");
                    addStep = addStep.Replace("mycolor", "#FA6969");
                    addStep = addStep.Replace("Screenshot", filename);

                    sMidNew += addStep;
                    sFail++;
                   
                }
                else
                {
                    Fail(Step, Description,sAct,sExp); 
                }
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Fail(Step, Description, sAct, sExp, b);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// Copies the given image into the REPORTPATH folder and logs a Fail row with actual and
        /// expected values and a link to the copy. Errors go through the Abort/Retry/Ignore
        /// handling.
        /// </summary>
        public void Fail(string Step, string Description, string sAct, string sExp, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);

                Copyfile(ScreenShotPath, ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + fileName);

                    string addStep = "";

                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", sAct);
                    addStep = addStep.Replace("EXPECTED", sExp);
                    addStep = addStep.Replace("RESULT", "Fail");
                    addStep = addStep.Replace("mycolor", "#FA6969");
                    addStep = addStep.Replace("Screenshot", fileName);

                    sMidNew += addStep;
                    sFail++;
                   
                
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Fail(Step, Description, sAct, sExp, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }        
        }

        /// <summary>
        /// Records an error row with the result Error On Action and its own row color; the catch
        /// blocks call it with the word Fail and the script stack trace. It raises sFail, so errors
        /// show in the Fail total.
        /// </summary>
        public void ActionError(string Step, string Description)
        {
         
              string addStep = "";
                
                addStep = sMid.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", "---");
                addStep = addStep.Replace("EXPECTED", "---");
                addStep = addStep.Replace("RESULT", "Error On Action");
                addStep = addStep.Replace("mycolor", "#FF4F4C");

                sMidNew += addStep;
                sFail++;            
        }


        /// <summary>
        /// Returns the script engine's current stack trace. When the trace mentions global code,
        /// the first number after a colon is taken as a line number and rewritten as (n + 1) / 2
        /// with a &lt;Line&gt; marker. Example: 7 becomes (7 + 1) / 2 = 4. Integer division also
        /// maps 8 to 4.
        /// </summary>
        public string StackTrace()
        {
            string st = Script.engine.GetStackTrace();

            if(st.Contains("global code"))
            {
                // The text after the first colon is split on colons, and the first piece is taken
                // as the line number. Int32.Parse throws if that piece is not a whole number.
                int s1 = st.IndexOf(":");
                 string[] slash = st.Substring(s1 + 1).Split(new string[] { ":" }, StringSplitOptions.None);
                 string lineNumber = slash[0];

                   int linenum = Int32.Parse(  lineNumber);
                    int newlinenum = ((linenum) + 1) / 2;
                    
                // Every occurrence of ]:n: with that same number is rewritten; frames that carry
                // other numbers keep them.
                return st.Replace("]:" + linenum.ToString() + ":", "]:   <Line> " +  newlinenum.ToString() + ":");
            }
            else
            {
                return st;
            }
        }

        /// <summary>
        /// Logs a passed step with --- for actual and expected, its pass row color, and a rise in
        /// sPass.
        /// </summary>
        public void Pass(string Step, string Description)
        {        
            string addStep = "";
                
                addStep = sMid.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", "---");
                addStep = addStep.Replace("EXPECTED", "---");
                addStep = addStep.Replace("RESULT", "Pass");
                addStep = addStep.Replace("mycolor", "#4CBA6F");

                sMidNew+=addStep;
                sPass++;
                
        }

        /// <summary>
        /// Pass row with actual and expected values filled in.
        /// </summary>
        public void Pass(string Step, string Description, string sAct, string sExp)
        {
           
                    string addStep = "";
                    
                    addStep = sMid.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", sAct);
                    addStep = addStep.Replace("EXPECTED", sExp);
                    addStep = addStep.Replace("RESULT", "Pass");
                    addStep = addStep.Replace("mycolor", "#4CBA6F");

                    sMidNew += addStep;
                    sPass++;
                
        }

        /// <summary>
        /// Screenshot Pass. When b is true, it captures the screen into the REPORTPATH folder and
        /// links the row to the image; when false, it delegates to the two-argument Pass. There is
        /// no catch here, so capture failures reach the caller.
        /// </summary>
        public void Pass(string Step, string Description, bool b)
        {
            if (b == true)
            {
                string filename = string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);

                sp.CaptureScreenBitmap(ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + filename);

                string addStep = "";
                addStep = sMidSS.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", "---");
                addStep = addStep.Replace("EXPECTED", "---");
                addStep = addStep.Replace("RESULT", "Pass");
                addStep = addStep.Replace("mycolor", "#4CBA6F");
                addStep = addStep.Replace("Screenshot", filename);

                sMidNew += addStep;
                sPass++;
            }
            else
            {
                // When b is false, the row is logged without any capture.
                Pass(Step, Description);
            }
        
        }

        /// <summary>
        /// Copies the given image into the REPORTPATH folder and logs a Pass row linked to it. A
        /// copy failure is shown by Copyfile, and the row is still added.
        /// </summary>
        public void Pass(string Step, string Description, string ScreenShotPath)
        {   
                    string fileName = Path.GetFileName(ScreenShotPath);

                    Copyfile(ScreenShotPath, ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + fileName);

                    string addStep = "";
                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", "---");
                    addStep = addStep.Replace("EXPECTED", "---");
                    addStep = addStep.Replace("RESULT", "Pass");
                    addStep = addStep.Replace("mycolor", "#4CBA6F");
                    addStep = addStep.Replace("Screenshot", fileName);

                    sMidNew += addStep;
                    sPass++;
               
        }

        /// <summary>
        /// Works like the screenshot Pass above but also fills actual and expected; when b is
        /// false, it delegates to the four-argument Pass.
        /// </summary>
        public void Pass(string Step, string Description, string sAct, string sExp, bool b)
        {
            if (b == true)
            {
                string filename = string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);

                sp.CaptureScreenBitmap(ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + filename);

                string addStep = "";
                addStep = sMidSS.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", sAct);
                addStep = addStep.Replace("EXPECTED", sExp);
                addStep = addStep.Replace("RESULT", "Pass");
                addStep = addStep.Replace("mycolor", "#4CBA6F");
                addStep = addStep.Replace("Screenshot", filename);

                sMidNew += addStep;
                sPass++;
            }
            else
            {
                Pass(Step, Description, sAct, sExp);
            }
        }

        /// <summary>
        /// Pass row with actual and expected values and a link to a copied image. There is no
        /// catch, so exceptions outside Copyfile go to the caller.
        /// </summary>
        public void Pass(string Step, string Description, string sAct, string sExp, string ScreenShotPath)
        {
           
                    string fileName = Path.GetFileName(ScreenShotPath);

                    Copyfile(ScreenShotPath, ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + fileName);

                    string addStep = "";

                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", sAct);
                    addStep = addStep.Replace("EXPECTED", sExp);
                    addStep = addStep.Replace("RESULT", "Pass");
                    addStep = addStep.Replace("mycolor", "#4CBA6F");
                    addStep = addStep.Replace("Screenshot", fileName);

                    sMidNew += addStep;
                    sPass++;
                
        }

        /// <summary>
        /// Logs a step marked Complete, counted apart from pass and fail, with its own row color
        /// and a rise in sComplete.
        /// </summary>
        public void Complete(string Step, string Description)
        {
                string addStep = "";
                
                addStep = sMid.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", "---");
                addStep = addStep.Replace("EXPECTED", "---");
                addStep = addStep.Replace("RESULT", "Complete");
                addStep = addStep.Replace("mycolor", "#A7ADB0");

                sMidNew+=addStep;
                sComplete++;
                
        }

        /// <summary>
        /// Screenshot Complete with dialog error handling; when b is false, it delegates to the
        /// two-argument Complete.
        /// </summary>
        public void Complete(string Step, string Description, bool b)
        {
            try
            {
                if (b == true)
                {
                    string filename = string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);

                    sp.CaptureScreenBitmap(ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + filename);

                    string addStep = "";
                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", "---");
                    addStep = addStep.Replace("EXPECTED", "---");
                    addStep = addStep.Replace("RESULT", "Complete");
                    addStep = addStep.Replace("mycolor", "#A7ADB0");
                    addStep = addStep.Replace("Screenshot", filename);

                    sMidNew += addStep;
                    sComplete++;
                   
                }
                else
                {
                    Complete(Step, Description); 
                }
            }
            catch (Exception e)
            {
                // The error row's label is Fail in the Complete overloads too.
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Complete(Step, Description, b);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// Copies the image into the REPORTPATH folder and logs a Complete row linked to it, with
        /// dialog handling for errors.
        /// </summary>
        public void Complete(string Step, string Description, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);

                Copyfile(ScreenShotPath, ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + fileName);

                string addStep = "";
                addStep = sMidSS.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", "---");
                addStep = addStep.Replace("EXPECTED", "---");
                addStep = addStep.Replace("RESULT", "Complete");
                addStep = addStep.Replace("mycolor", "#A7ADB0");
                addStep = addStep.Replace("Screenshot", fileName);

                sMidNew += addStep;
                sComplete++;
                
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Complete(Step, Description, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// Complete row with actual and expected values. This overload has no catch.
        /// </summary>
        public void Complete(string Step, string Description, string sAct, string sExpec)
        {
                    string addStep = "";
                    
                    addStep = sMid.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", sAct);
                    addStep = addStep.Replace("EXPECTED", sExpec);
                    addStep = addStep.Replace("RESULT", "Complete");
                    addStep = addStep.Replace("mycolor", "#A7ADB0");

                    sMidNew += addStep;
                    sComplete++;
        }

        /// <summary>
        /// Screenshot Complete with actual and expected values. When b is false, it delegates to
        /// the four-argument Complete, whose exceptions land in this handler.
        /// </summary>
        public void Complete(string Step, string Description, string sAct, string sExpec, bool b)
        {
            try
            {
                if (b == true)
                {
                    string filename = string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);

                    sp.CaptureScreenBitmap(ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + filename);

                    string addStep = "";
                    addStep = sMidSS.Replace("STEP", Step);
                    addStep = addStep.Replace("DESC", Description);
                    addStep = addStep.Replace("ACTUAL", sAct);
                    addStep = addStep.Replace("EXPECTED", sExpec);
                    addStep = addStep.Replace("RESULT", "Complete");
                    addStep = addStep.Replace("mycolor", "#A7ADB0");
                    addStep = addStep.Replace("Screenshot", filename);

                    sMidNew += addStep;
                    sComplete++;
                   
                }
                else
                {
                    Complete(Step, Description, sAct, sExpec); 
                }
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Complete(Step, Description, sAct, sExpec, b);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// Complete row with actual and expected values and a copied image, with dialog handling
        /// for errors.
        /// </summary>
        public void Complete(string Step, string Description, string sAct, string sExpec, string ScreenShotPath)
        {
            try
            {
                string fileName = Path.GetFileName(ScreenShotPath);

                Copyfile(ScreenShotPath, ExtremeTest.TestData_Nested["ReportPath".ToUpper()].ToString() + @"\" + fileName);

                string addStep = "";
                addStep = sMidSS.Replace("STEP", Step);
                addStep = addStep.Replace("DESC", Description);
                addStep = addStep.Replace("ACTUAL", sAct);
                addStep = addStep.Replace("EXPECTED", sExpec);
                addStep = addStep.Replace("RESULT", "Complete");
                addStep = addStep.Replace("mycolor", "#A7ADB0");
                addStep = addStep.Replace("Screenshot", fileName);

                sMidNew += addStep;
                sComplete++;
            }
            catch (Exception e)
            {
                string message = "Fail";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult result1 = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                    switch (result1.ToString())
                    {
                        case "Abort":
                            ActionError(message, StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            ActionError(message, StackTrace());
                            Complete(Step, Description, sAct, sExpec, ScreenShotPath);
                            break;
                        case "Ignore":
                            ActionError(message, StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    ActionError(message, StackTrace());
                }
            }
        }

        /// <summary>
        /// The copy allows overwrite, so a file with the same name in the destination folder is
        /// replaced.
        /// </summary>
        private void Copyfile(string sourceFile, string destFile)
        {
            try
            {
                File.Copy(sourceFile, destFile,true);
            }
            catch (Exception e)
            {
                // The exception is shown and then swallowed. Callers carry on and still log a row
                // that points at the destination name.
                MessageBox.Show(e.ToString());
            }
        }
    }
}
