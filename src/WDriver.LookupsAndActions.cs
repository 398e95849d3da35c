using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.UI;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OpenQA.Selenium.Support.Extensions;
using System.Text.RegularExpressions;
using OpenQA.Selenium.Support.Events;
using WD = TesterAt;

namespace TesterAt
{
    public partial class WDriver
    {
        /// <summary>
        /// Resolves the second element of a pair (we2, using ind2), so it can be held at the same
        /// time as the element found into we, as in a drag from one element onto another. The
        /// string is a chain of steps joined by "&gt;==&gt;". The first step searches from the
        /// driver; each later step searches inside the element the step before it picked.
        /// </summary>
        private void ParseObjectString2(string sObjstring)
        {
            // Both are reset on every call. If any step fails, we2 stays null here instead of
            // keeping an element from an earlier lookup. ind2 is also reset at each step, so a
            // step that gives no index takes the first match.
            we2 = null;
            ind2 = 0;
            // A string with no "::" is taken as a name and swapped for the locator stored in the
            // repository. A stored entry must itself be in "By::value" form, or the split below
            // yields one part and indexing [1] throws out of this method.
            if (!sObjstring.Contains("::"))
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            // Example: "XPath:://div,Index::2>==>TagName::a" gives two steps. The first picks the
            // div at position 2. The second searches that div for <a> tags and, having no index of
            // its own, takes the first.
            String[] aSplit1 = sObjstring.Split(new[] { ">==>" }, StringSplitOptions.None);
            for (int j = 0; j < aSplit1.Length; j++)
            {
                string aString = aSplit1[j];
                ind2 = 0;
                string sRegexPattern = ",Index::";
                // ",Index::" is matched without regard to case and marked with "^^jj", so the
                // index can be split away from the locator. A comma not followed by "Index::"
                // stays part of the locator value.
                aString = Regex.Replace(aString, sRegexPattern, "^^jjIndex::", RegexOptions.IgnoreCase);
                string[] aSplit2 = aString.Split(new[] { "^^jj" }, StringSplitOptions.None);
                // This first pass only reads the index. That lets ",Index::n" apply to the locator
                // in the same step even though it is written after it.
                for (int i = 0; i < aSplit2.Length; i++)
                {
                    string[] bSplit1 = aSplit2[i].Split(new[] { "::" }, StringSplitOptions.None);
                    string sBy1 = bSplit1[0];
                    string sVal1 = bSplit1[1];
                    if (sBy1.ToUpper().Equals("INDEX"))
                    {
                        // int.Parse throws on text that is not a number. That exception is not
                        // caught here, so it reaches the caller's error handling.
                        ind2 = int.Parse(sVal1);
                    }

                }
                for (int i = 0; i < aSplit2.Length; i++)
                {

                    string[] bSplit2 = aSplit2[i].Split(new[] { "::" }, StringSplitOptions.None);
                    string sBy2 = bSplit2[0];
                    string sVal2 = bSplit2[1];
                    // Index parts were used in the first pass and are not locators, so they are
                    // skipped here.
                    if (sBy2.ToUpper().Equals("INDEX"))
                    {
                        continue;
                    }
                    else
                    {
                        // Only the first step searches the whole page. Later steps search inside
                        // we2, so a step that fails leaves we2 null and every later step fails
                        // with it.
                        if (j == 0)
                        {
                            setIdentifier2(sBy2, sVal2, true);
                        }
                        else
                        {
                            setIdentifierNext2(sBy2, sVal2, true);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Collects every match of a single "By::value" locator into wl. There is no index and no
        /// "&gt;==&gt;" chaining. Any text after a second "::" is ignored, because only parts [0]
        /// and [1] are read.
        /// </summary>
        private void ParseMultiObjectString(string sObjstring)
        {

            if (!sObjstring.Contains("::"))
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            String[] aSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string sBy = aSplit[0];
            string sVal = aSplit[1];
            setMultiIdentifier(sBy, sVal, true);

        }

        /// <summary>
        /// Works the same way as ParseMultiObjectString and also fills wl.
        /// </summary>
        private void ParseMultiObjectStringSup(string sObjstring)
        {

            if (!sObjstring.Contains("::"))
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            String[] aSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string sBy = aSplit[0];
            string sVal = aSplit[1];
            setMultiIdentifier(sBy, sVal, true);

        }

        /// <summary>
        /// The same as ParseMultiObjectString, but fills wl2, so two match lists can be held at
        /// once.
        /// </summary>
        private void ParseMultiObjectString2(string sObjstring)
        {

            if (!sObjstring.Contains("::"))
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            String[] aSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string sBy = aSplit[0];
            string sVal = aSplit[1];
            setMultiIdentifier2(sBy, sVal, true);

        }

        /// <summary>
        /// Searches the page and picks the match at position ind. ind is not set in this method, so
        /// it must be set before the call. A locator type that is not listed leaves wlInter1 as it
        /// was, and the pick then comes from the previous list.
        /// </summary>
        private void setIdentifier(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInter1 = driver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInter1 = driver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInter1 = driver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInter1 = driver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInter1 = driver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                        wlInter1 = driver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInter1 = driver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInter1 = driver.FindElements(By.PartialLinkText(sVal));
                        break;
                }
                // If ind is past the end of the list, this throws and we keeps its old value. An
                // empty match list therefore does not clear we.
                we = wlInter1[ind];
            }
            catch (Exception ex1)
            {
                // When bSuppress is true, failures pass silently and the caller can only notice
                // them by checking we. Every call shown here passes true.
                if (bSuppress) { return; }
                MessageBox.Show(ex1.Message);
            }
        }

        /// <summary>
        /// Searches inside the current we, not the whole page, and replaces we with the match at
        /// ind. All errors are swallowed, including a null we, and a failed step leaves we null,
        /// so no element is found.
        /// </summary>
        private void setIdentifierNext(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInter1 = we.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInter1 = we.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInter1 = we.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInter1 = we.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInter1 = we.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                        wlInter1 = we.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInter1 = we.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInter1 = we.FindElements(By.PartialLinkText(sVal));
                        break;
                }
                we = wlInter1[ind];
            }
            catch (Exception)
            {
                we = null;
            }
        }

        /// <summary>
        /// The chained step for the second element: it searches inside we2 and picks the match at
        /// ind2. Because ParseObjectString2 cleared we2 at the start, a failure in an earlier step
        /// makes this throw on the null, and the swallowed error keeps we2 null.
        /// </summary>
        private void setIdentifierNext2(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInter2 = we2.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInter2 = we2.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInter2 = we2.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInter2 = we2.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInter2 = we2.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                        wlInter2 = we2.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInter2 = we2.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInter2 = we2.FindElements(By.PartialLinkText(sVal));
                        break;
                }
                we2 = wlInter2[ind2];
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The first step for the second element: it searches the page and picks the match at ind2.
        /// With an out-of-range index or no match, we2 stays null.
        /// </summary>
        private void setIdentifier2(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInter2 = driver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInter2 = driver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInter2 = driver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInter2 = driver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInter2 = driver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                        wlInter2 = driver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInter2 = driver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInter2 = driver.FindElements(By.PartialLinkText(sVal));
                        break;
                }
                we2 = wlInter2[ind2];
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Stores the whole match list in wl, with no index pick. FindElements returns an empty
        /// list when nothing matches, so wl is empty rather than null in that case. A locator type
        /// that is not listed leaves the old wl in place.
        /// </summary>
        private void setMultiIdentifier(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wl = driver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wl = driver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wl = driver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wl = driver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wl = driver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                        wl = driver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wl = driver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wl = driver.FindElements(By.PartialLinkText(sVal));
                        break;
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// The same as setMultiIdentifier, but for wl2. bSuppress has no effect either way, because
        /// the catch block always ends the method.
        /// </summary>
        private void setMultiIdentifier2(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wl2 = driver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wl2 = driver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wl2 = driver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wl2 = driver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wl2 = driver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                        wl2 = driver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wl2 = driver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wl2 = driver.FindElements(By.PartialLinkText(sVal));
                        break;
                }
            }
            catch
            {
                if (bSuppress) { return; }
            }
        }

        /// <summary>
        /// Polls until the element is found or the time runs out. Timer is in seconds. k counts
        /// the 100 ms slept on each pass, so the wait lasts about Timer plus the lookup time.
        /// </summary>
        public bool Exist(string sObjstring, int Timer)
        {
            // Cleared first so the result depends only on this call. Whether the element exists is
            // judged only by whether we is non-null after the lookup.
            we = null;
            int k = 0;
            do
            {
                // With Timer at 0 or below, one try is still made, because k starts at 0 and the
                // check only breaks once k is greater than the limit.
                if (k > Timer * 1000)
                {
                    break;
                }
                try
                {
                    // Exceptions from the lookup are swallowed, so a bad locator or a missing
                    // repository entry reads as "not found yet" and the loop keeps polling. The
                    // full parser takes levels and Index parts, and suppresses its lookup errors.
                    ParseObjectString(sObjstring);
                }
                catch { }
                // The sleep comes after the lookup, so even a successful first try costs 100 ms.
                Thread.Sleep(100);
                k = k + 100;
            } while (we == null);
            if (we == null) { return (false); } else { return (true); }

        }

        /// <summary>
        /// A single try with no waiting. Like the timed version, it clears we first and reports
        /// only whether the lookup set it.
        /// </summary>
        public bool Exist(string sObjstring)
        {
            we = null;
            try
            {
                ParseObjectString(sObjstring);
            }
            catch { }
            if (we == null) { return (false); } else { return (true); }

        }

        /// <summary>
        /// Wraps driver.Close. When popups are enabled, the user chooses what happens next.
        /// Otherwise the error is only written to the report and the run goes on.
        /// </summary>
        public void Close()
        {
            try
            {
                driver.Close();
            }
            catch (Exception e)
            {
                string sFunction = "Close";
                if (ExtremeTest.bShowErrorPopup)
                {
                    // A new TopMost form is passed as the owner, so the box opens above other
                    // windows, including the browser under test.
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    // The enum is compared by its name. Each branch writes the error to the report
                    // before acting, so one failure with several retries adds one report entry per
                    // retry.
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Abort stops the running script through the script engine instead of
                            // throwing from here.
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Retry calls the method again. If it fails again, the same dialog
                            // comes back, with one more level of recursion on the stack each time.
                            Close();
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Ignore hands control to sp.Ignore and then returns normally.
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Wraps driver.Quit with the same Abort, Retry and Ignore handling as Close.
        /// </summary>
        public void Quit()
        {
            try
            {
                driver.Quit();
            }
            catch (Exception e)
            {
                string sFunction = "Quit";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Quit();
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Wraps driver.Dispose with the same Abort, Retry and Ignore handling as Close.
        /// </summary>
        public void Dispose()
        {
            try
            {
                driver.Dispose();
            }
            catch (Exception e)
            {
                string sFunction = "Dispose";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Dispose();
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Exceptions are not caught here. A failed capture or save goes straight to the caller,
        /// without a dialog or a report entry.
        /// </summary>
        public void TakeScreenshot(string sFilepath)
        {
            driver.TakeScreenshot().SaveAsFile(sFilepath);
        }

        /// <summary>
        /// Creates the action builder that every *_Action method adds to. It must run before them,
        /// and again after a build if a fresh sequence is wanted.
        /// </summary>
        public void InitializeAction()
        {
            try
            {
                ac = new Actions(driver);
            }
            catch (Exception e)
            {
                string sFunction = "InitializeAction";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeAction();
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Nothing queued by the *_Action methods happens in the browser until this runs.
        /// </summary>
        public void BuildAndPerform_Action()
        {
            try
            {
                // A NullReferenceException here, meaning InitializeAction was never run, is
                // handled like any other failure and goes to the dialog or the report.
                ac.Build().Perform();
            }
            catch (Exception e)
            {
                string sFunction = "BuildAndPerform_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            BuildAndPerform_Action();
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Needs two elements at once. The source is resolved into we and the target into we2,
        /// using separate fields so the second lookup does not overwrite the first.
        /// </summary>
        public void DragAndDrop_Action(string sObjstring, string sObjstring1)
        {
            try
            {
                ParseObjectString(sObjstring);
                ParseObjectString2(sObjstring1);
                // If the target lookup failed, we2 is null. The failure then shows up here, or
                // later when the queued action is performed.
                ac.DragAndDrop(we, we2);
            }
            catch (Exception e)
            {
                string sFunction = "DragAndDrop_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Retry parses both locators again, so elements that appeared since
                            // the first try can be found.
                            DragAndDrop_Action(sObjstring, sObjstring1);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// x and y are pixel offsets for the drop point, measured from the source element.
        /// </summary>
        public void DragAndDrop_Action(string sObjstring, int x, int y)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.DragAndDropToOffset(we, x, y);
            }
            catch (Exception e)
            {
                string sFunction = "DragAndDrop_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            DragAndDrop_Action(sObjstring, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Each of the following methods resolves the element into we and adds one step to ac. The
        /// step runs only when BuildAndPerform_Action is called.
        /// </summary>
        public void Click_Action(string sObjstring)
        {
            try
            {
                ParseObjectString(sObjstring);
                // If the lookup failed silently, we still holds the element from an earlier
                // lookup, and the step acts on that element.
                ac.Click(we);
            }
            catch (Exception e)
            {
                string sFunction = "Click_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Click_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// The button stays pressed until a later queued step releases it.
        /// </summary>
        public void ClickAndHold_Action(string sObjstring)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.ClickAndHold(we);
            }
            catch (Exception e)
            {
                string sFunction = "ClickAndHold_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            ClickAndHold_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        public void ClickContext_Action(string sObjstring)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.ContextClick(we);
            }
            catch (Exception e)
            {
                string sFunction = "ClickContext_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            ClickContext_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        public void DoubleClick_Action(string sObjstring)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.DoubleClick(we);
            }
            catch (Exception e)
            {
                string sFunction = "DoubleClick_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            DoubleClick_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// key is passed as a string. Modifier keys are usually given as Keys constants; it depends
        /// on the Selenium version whether other values are accepted.
        /// </summary>
        public void KeyDown_Action(string sObjstring, string key)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.KeyDown(we, key);
            }
            catch (Exception e)
            {
                string sFunction = "KeyDown_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            KeyDown_Action(sObjstring, key);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        public void KeyUp_Action(string sObjstring, string key)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.KeyUp(we, key);
            }
            catch (Exception e)
            {
                string sFunction = "KeyUp_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            KeyUp_Action(sObjstring, key);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// x and y are relative to the pointer's current position in the queued sequence, not to
        /// any element. So the result depends on the steps added before this one.
        /// </summary>
        public void MoveByOffset_Action(int x, int y)
        {
            try
            {
                // No locator is parsed here, so we and we2 are left untouched.
                ac.MoveByOffset(x, y);
            }
            catch (Exception e)
            {
                string sFunction = "MoveByOffset_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            MoveByOffset_Action(x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Moves the pointer to the element, which sets the origin for a later MoveByOffset_Action.
        /// </summary>
        public void MoveToElement_Action(string sObjstring)
        {
            try
            {
                ParseObjectString(sObjstring);
                ac.MoveToElement(we);
            }
            catch (Exception e)
            {
                string sFunction = "MoveToElement_Action";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            MoveToElement_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {

                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
        }
    }
}
