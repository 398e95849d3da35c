/*
 * Wraps one Appium session, held in the static Andriver, so test scripts can drive Android or iOS
 * apps and mobile web pages. Most public methods make one driver call inside a try. On an
 * exception they either report through rp.ActionError or, when ExtremeTest.bShowErrorPopup is
 * true, show an Abort/Retry/Ignore box: Retry calls the same method again and Abort calls
 * Script.engine.Interrupt(). Element methods first turn a locator string into an element through
 * ParseObjectString, which leaves the result in shared static fields (weAnd, weAnd2, wlAnd) that
 * the next call reads and the next lookup overwrites. Calls run in a set order: InitializeOptions
 * and SetCapability fill appOptions, GetAndroidDriver or GetIOSDriver open the session, and the
 * Park/UnPark pairs swap it among five slots. InitializeAction must build ac before any *_Action
 * step, and those steps run on BuildAndPerform_Action, while touch steps gather in touchChain
 * until one of the perform methods runs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenQA.Selenium.Appium;
using OpenQA.Selenium.Appium.MultiTouch;
using OpenQA.Selenium.Appium.Android;
using OpenQA.Selenium.Appium.iOS;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.UI;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using Keys = OpenQA.Selenium.Keys;
using ScreenOrientation = OpenQA.Selenium.ScreenOrientation;

namespace TesterAt
{
    /// <summary>
    /// Every driver, element, list and touch-chain field below is static, so a second Android
    /// instance gets its own oRep, rp and sp but reuses the same session and the same last-found
    /// elements. An element found through one instance is what the next element call on any other
    /// instance acts on.
    /// </summary>
    public class Android
    {
        /// <summary>
        /// The session every method acts on. It starts null and is set by GetAndroidDriver,
        /// GetIOSDriver or an UnPark call. Each method reads it when it runs, so reassigning it
        /// sends all later calls to another driver. While it is null, a call throws
        /// NullReferenceException, which most methods pass into their own error handling.
        /// </summary>
        private static AppiumDriver<IWebElement> Andriver;
        /// <summary>
        /// Five parking slots. ParkDriverN copies the current Andriver reference into slot N, and
        /// UnParkDriverN copies it back. Only references move, so the session itself stays open
        /// while parked, and unparking a slot that was never filled sets Andriver to null.
        /// </summary>
        private static AppiumDriver<IWebElement> Andriver1 = null;
        private static AppiumDriver<IWebElement> Andriver2 = null;
        private static AppiumDriver<IWebElement> Andriver3 = null;
        private static AppiumDriver<IWebElement> Andriver4 = null;
        private static AppiumDriver<IWebElement> Andriver5 = null;

        /// <summary>
        /// The element found by the latest ParseObjectString or ParseObjectStringSup call, which
        /// the element methods read right after parsing. ParseObjectString sets it to null before
        /// searching, so after a failed lookup it is null and the element call that follows throws
        /// into its own catch.
        /// </summary>
        private static IWebElement weAnd = null;
        /// <summary>
        /// A second element slot, filled only by ParseObjectString2. DragAndDrop_Action keeps its
        /// source element in weAnd and its target here, so the second lookup does not replace the
        /// first.
        /// </summary>
        private static IWebElement weAnd2 = null;  // for drag and drop

        /// <summary>
        /// The full match list from the latest single-element lookup level. setIdentifier and
        /// setIdentifierNext copy item indAnd of it into weAnd. It is replaced at each level of a
        /// chained locator, so after parsing it holds only the last level's matches.
        /// </summary>
        private static IList<IWebElement> wlInterAnd1 = null;  // for Intermediate elements
        /// <summary>
        /// Does for the weAnd2 lookups what wlInterAnd1 does for weAnd, indexed by indAnd2.
        /// </summary>
        private static IList<IWebElement> wlInterAnd2 = null;

        /// <summary>
        /// The whole match list from ParseMultiObjectString or ParseMultiObjectStringSup, kept
        /// without picking one element; GetElementCount returns its Count. It stays null until the
        /// first list lookup succeeds.
        /// </summary>
        private static IList<IWebElement> wlAnd = null;
        /// <summary>
        /// List slot filled by ParseMultiObjectString2 through setMultiIdentifier2, kept apart from
        /// wlAnd so the two list lookups do not replace each other.
        /// </summary>
        private static IList<IWebElement> wlAnd2 = null;

  
        /// <summary>
        /// Capabilities gathered before a session starts. SetCapability and SetJavaScriptCapability
        /// add to it, and InitializeOptions swaps in an empty instance. GetAndroidDriver or
        /// GetIOSDriver hand it to the new driver, so it must be filled before those calls;
        /// capabilities added afterwards do not reach a session that already exists.
        /// </summary>
        private static AppiumOptions appOptions = new AppiumOptions();
        private static FirefoxBinary binary = null;
        private static FirefoxProfile profile = null;

        /// <summary>
        /// Selenium Actions builder bound to Andriver when InitializeAction runs; until then it is
        /// null. The *_Action methods queue steps on it and BuildAndPerform_Action runs them. It
        /// keeps the driver it was built with, so after an UnPark call it still targets the old
        /// session until InitializeAction runs again.
        /// </summary>
        public static Actions ac;
        /// <summary>
        /// Zero-based position taken from the current level's match list, set from an ",Index::n"
        /// part of the locator. It is reset to 0 at every level, so
        /// "XPath::a,Index::1&gt;==&gt;TagName::b" picks the second a and then the first b inside
        /// it.
        /// </summary>
        private static int indAnd = 0;
        /// <summary>
        /// Does for ParseObjectString2 and weAnd2 what indAnd does for weAnd, with the same reset
        /// to 0 at each level.
        /// </summary>
        private static int indAnd2 = 0;

        /// <summary>
        /// The TouchAction being built step by step. It is null at load and after
        /// Reset_TouchAction. Perform_TouchAction, Cancel_TouchAction and
        /// PerformMultiAction_TouchAction read this field directly rather than through Touch, so
        /// they see null when no step has been added since then.
        /// </summary>
        private static TouchAction touchChain = null;

        /// <summary>
        /// The chain a step adds to; the first step after a reset starts a new one on the current
        /// driver.
        /// </summary>
        private static TouchAction Touch
        {
            // The assignment inside the return stores the new chain, so later steps extend the
            // same object. A chain created earlier keeps the driver that was current at that time,
            // even if an UnPark call changes Andriver before the next step.
            get { return touchChain = touchChain ?? new TouchAction(Andriver); }
        }

        /// <summary>
        /// Per-instance helpers. Any locator string without "::" is passed to oRep.GetObjects, and
        /// what comes back is parsed in its place. Every error box shows the text of
        /// rp.StackTrace(), and every handler passes the action name and that text to
        /// rp.ActionError. sp.Ignore() is called when Ignore is chosen in the *_Action and
        /// InitializeAction handlers.
        /// </summary>
        private OR oRep = new OR();
        private Report rp = new Report();
        private Support sp = new Support();


        /// <summary>
        /// Gives WDriver.driver the same reference as Andriver, so code reading that field acts on
        /// this mobile session. Later changes to Andriver, for example through UnPark, are not
        /// copied over unless this runs again.
        /// </summary>
        public void UseSeleniumDriver()
        {
            WDriver.driver = Andriver;
        }

        /// <summary>
        /// Stores the current session in slot 1 without closing it or changing Andriver. A script
        /// can then open another session with GetAndroidDriver and come back to this one with
        /// UnParkDriver1.
        /// </summary>
        public void ParkDriver1()
        {
            Andriver1 = Andriver;
        }

        /// <summary>
        /// Same as ParkDriver1 for slot 2; whatever reference slot 2 held before is replaced.
        /// </summary>
        public void ParkDriver2()
        {
            Andriver2 = Andriver;
        }

        /// <summary>
        /// Same as ParkDriver1 for slot 3; the previous reference in the slot is replaced.
        /// </summary>
        public void ParkDriver3()
        {
            Andriver3 = Andriver;
        }

        /// <summary>
        /// Same as ParkDriver1 for slot 4; the previous reference in the slot is replaced.
        /// </summary>
        public void ParkDriver4()
        {
            Andriver4 = Andriver;
        }

        /// <summary>
        /// Same as ParkDriver1 for slot 5; the previous reference in the slot is replaced.
        /// </summary>
        public void ParkDriver5()
        {
            Andriver5 = Andriver;
        }


        /// <summary>
        /// Makes slot 1 the active session. The slot keeps its reference too, so both fields point
        /// at one driver. ac, touchChain and WDriver.driver are not changed here, so
        /// InitializeAction, Reset_TouchAction and UseSeleniumDriver have to run again for those to
        /// follow.
        /// </summary>
        public void UnParkDriver1()
        {
            Andriver = Andriver1;
        }

        /// <summary>
        /// Makes slot 2 the active session; an empty slot leaves Andriver null, and every later
        /// driver call fails into its handler.
        /// </summary>
        public void UnParkDriver2()
        {
            Andriver = Andriver2;
        }

        /// <summary>
        /// Makes slot 3 the active session, with the same rules as UnParkDriver1.
        /// </summary>
        public void UnParkDriver3()
        {
            Andriver = Andriver3;
        }

        /// <summary>
        /// Makes slot 4 the active session, with the same rules as UnParkDriver1.
        /// </summary>
        public void UnParkDriver4()
        {
            Andriver = Andriver4;
        }

        /// <summary>
        /// Makes slot 5 the active session, with the same rules as UnParkDriver1.
        /// </summary>
        public void UnParkDriver5()
        {
            Andriver = Andriver5;
        }

        //***************** Driver Code ******************

        public void GetAndroidDriver(string sURL)
        {
            // sURL is the remote endpoint of the Appium server, and appOptions supplies the
            // capabilities, so InitializeOptions and SetCapability calls must come first. A
            // malformed URL throws UriFormatException in new Uri before any connection is tried.
            // Either way the assignment does not happen, so Andriver keeps its previous value
            // after a failure.
            try
            {
                Andriver = new AndroidDriver<IWebElement>(new Uri(sURL), appOptions);
            }
            catch (Exception e)
            {
                string sAction = "GetAndroidDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    // A new Form with TopMost set is passed as the owner of the box. The text is
                    // the exception message, a line break, then rp.StackTrace().
                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    // The DialogResult is compared by its enum name. Abort reports and calls
                    // Script.engine.Interrupt(). Retry reports and calls GetAndroidDriver again
                    // with the same URL. Ignore only reports. A retry that fails again nests one
                    // more call and one more dialog on the stack.
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            GetAndroidDriver(sURL);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    // With popups off, the failure is only reported through rp.ActionError and the
                    // script goes on with Andriver unchanged.
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        public void GetIOSDriver(string sURL)
        {
            try
            {
                // Same path as GetAndroidDriver, but builds an IOSDriver. Both store into
                // Andriver, so Android and iOS sessions share the parking slots, appOptions and
                // every method below.
                Andriver = new IOSDriver<IWebElement>(new Uri(sURL), appOptions);
            }
            catch (Exception e)
            {
                // Failures here are reported under the name "GetDriver".
                string sAction = "GetDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            GetIOSDriver(sURL);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// For a particular driver, this function sets the additional capabilities for the driver.
        /// </summary>
        /// <param name="Cap"></param>
        /// <param name="sValue"></param>
        public void SetCapability(string Cap, string sValue)
        {
            try
            {
                // Only the four names below are matched without regard to case and mapped to fixed
                // capability keys; for example "platformversion" becomes "platformVersion". Any
                // other name reaches the default case with its original spelling, so "DeviceName"
                // and "deviceName" become two different keys. Every value goes in as a string.
                switch (Cap.ToUpper())
                {
                    case "BROWSERNAME":
                        appOptions.AddAdditionalCapability(CapabilityType.BrowserName, sValue);
                        break;
                    case "PLATFORMNAME":
                        appOptions.AddAdditionalCapability(CapabilityType.PlatformName, sValue);
                        break;
                    case  "PLATFORMVERSION":
                        appOptions.AddAdditionalCapability("platformVersion", sValue);
                        break;
                    case "PLATFORM":
                        appOptions.AddAdditionalCapability(CapabilityType.Platform, sValue);
                        break;
                    default:
                        appOptions.AddAdditionalCapability(Cap, sValue);
                        break;
                }
                    
            }
            catch (Exception e)
            {
                // Failures are reported under the combined name "Mobile - SetCapability".
                string sAction = "Mobile";
                string sActionName = "SetCapability";
                sActionName = sAction + " - " + sActionName;

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sActionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sActionName, rp.StackTrace());
                            // Retry adds the same name and value again to the same appOptions
                            // instance.
                            SetCapability(Cap, sValue);
                            break;
                        case "Ignore":
                            rp.ActionError(sActionName, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sActionName, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Initializes the additional AppliumOptions instance to null.
        /// </summary>
        public void InitializeOptions()
        {
            // Swapping in a new object, rather than removing keys one by one, drops every
            // capability added so far. A driver that already exists keeps the capabilities it
            // started with.
            appOptions = null;
            appOptions = new AppiumOptions();
            
        }

        /// <summary>
        /// This function sets the javascriptEnabled capability of the driver options.
        /// </summary>
        /// <param name="bcap"></param>
        public void SetJavaScriptCapability(bool bcap)
        {
            try
            {
                // Stored as a boolean, unlike SetCapability, which always stores strings.
                // appOptions is only read when a driver is created, so this must run before
                // GetAndroidDriver or GetIOSDriver.
                appOptions.AddAdditionalCapability("javascriptEnabled", bcap);
            }
            catch (Exception e)
            {
                // Failures are reported under the combined name "Android -
                // SetJavaScriptCapability".
                string sAction = "Android";
                string sActionName = "SetJavaScriptCapability";
                sActionName = sAction + " - " + sActionName;

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sActionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sActionName, rp.StackTrace());
                            SetJavaScriptCapability(bcap);
                            break;
                        case "Ignore":
                            rp.ActionError(sActionName, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sActionName, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function replaces the "," with ^^??jas
         //This is for parsing command for multiple "," comapired with "::"
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private string  ReplaceCC(Match m)
        {
            // Each comma inside the matched text is swapped for the marker, so a match of ",Index"
            // comes back as the marker followed by "Index".
            return m.ToString().Replace(",", "^^??jas");
        }

        private string getformattedstring(string str)
        {
            // The pattern matches a comma directly before "Index", in any case, and ReplaceCC
            // rewrites each match. For "XPath:://a,Index::1" the result is
            // "XPath:://a^^??jasIndex::1". Commas elsewhere, such as inside the XPath, stay as
            // they are.
            string sClean = ",(Index)";
            Regex rg = new Regex(sClean, RegexOptions.IgnoreCase);
            MatchEvaluator evaluator = new MatchEvaluator(ReplaceCC);
            return rg.Replace(str, evaluator);
        }

        /// <summary>
        /// This function splits the passed object string into multiple parameters and values. These parameters are used to 
        /// get the parent.  For example: "XPath::h1,Index::0" indicates parent is at index 0 with xpath "h1". 
        /// This method determines the individual parameters i.e. "XPath" and "Index" and their respective values. 
        /// </summary>
        /// <param name="sObjstring"></param>
        public void ParseObjectString(string sObjstring)
        {
            // Public entry that reports lookup failures. It passes bSuppress false, so a failed
            // lookup shows a message box from setIdentifier or setIdentifierNext and then returns
            // with weAnd null.
            ParseObjectString(sObjstring, false);
        }

        /// <summary>
        /// With bSuppress, a lookup that fails leaves weAnd null without a prompt, as Exist polls.
        /// </summary>
        private void ParseObjectString(string sObjstring, bool bSuppress)
        {
            // Both are cleared first, so a lookup that fails at any level leaves weAnd null and
            // never an element from an earlier call.
            weAnd = null;
            indAnd = 0;

            // Text with no "::" is not parsed as a locator. It goes to oRep.GetObjects, and the
            // string returned is parsed by the steps below as if it had been passed in.
            if (sObjstring.Contains("::") == false)
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }

            // ">==>" separates nesting levels. The first level is searched from Andriver, and each
            // later level inside the element the level before it found.
            // "Id::list>==>ClassName::item" yields two levels.
            string[] multiCont = sObjstring.Split(new string[] { ">==>" }, StringSplitOptions.None);

            for (int inc = 0; inc < multiCont.Length; inc++)
            {
                string strSplit = multiCont[inc];
                // Putting the marker before "Index::" (any case) lets the split below cut the
                // index away from the locator while other commas stay put.
                // "XPath::a[@t='1,2'],Index::3" becomes the two parts "XPath::a[@t='1,2']" and
                // "Index::3".
                strSplit = Regex.Replace(strSplit, ",Index::", "^^jjIndex::", RegexOptions.IgnoreCase);

                string[] obParams = strSplit.Split(new string[] { "^^jj" }, StringSplitOptions.None);

                // The index is read in a separate first pass so that it is known before the
                // lookup. It applies to this level only: indAnd starts from 0 at each level.
                indAnd = 0;
                for (int incIndex = 0; incIndex < obParams.Length; incIndex++)
                {
                    // Each part must have the form "Name::value". A part with no "::" makes
                    // strParams[1] throw IndexOutOfRangeException. A value containing "::" is cut
                    // at that point, because only strParams[1] is kept.
                    string[] strParams = obParams[incIndex].Split(new[] { "::" }, StringSplitOptions.None);

                    string paramName = strParams[0];
                    string paramValue = strParams[1];

                    if (paramName.ToUpper().Equals("INDEX"))
                    {
                        // int.Parse throws FormatException on a non-number, and nothing in this
                        // method catches it, so the exception reaches the caller's catch, or
                        // Exist's empty catch. If a level has two Index parts, the last one wins.
                        indAnd = int.Parse(paramValue);
                    }
                }

                // The second pass runs the locator parts in order. When one level holds several
                // locators, each replaces weAnd in turn, so the last one decides the result.
                for (int incIndex = 0; incIndex < obParams.Length; incIndex++)
                {
                    string[] strParams = obParams[incIndex].Split(new[] { "::" }, StringSplitOptions.None);
                    string paramName = strParams[0];
                    string paramValue = strParams[1];
                    
                    // Index parts were already applied in the first pass and are skipped here.
                    if (paramName.ToUpper().Equals("INDEX"))
                    {

                    }
                    else if (inc == 0)
                    {
                        setIdentifier(paramName, paramValue, bSuppress);
                    }
                    else
                    {
                        setIdentifierNext(paramName, paramValue, bSuppress);
                    }

                }
            }
        }

        public void ParseObjectStringSup(string sObjstring)
        {
            // This variant takes a single "By::value" pair with no chaining or index, and
            // suppresses lookup errors.
            indAnd = 0;
            // Only the first two pieces of the split are used. "XPath::a,Index::2" therefore
            // searches for the value "a,Index", and the index is never read; the lookup then takes
            // item 0 of whatever matches.
            if (sObjstring.Contains("::") == false)
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }

            string[] strSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string paramName = strSplit[0];
            string paramValue = strSplit[1];

            // bSuppress is true, so a failed lookup returns quietly with no message box.
            setIdentifier(paramName, paramValue, true);
        }
        public void ParseObjectString2(string sObjstring)
        {
            // Works like ParseObjectString but writes weAnd2, wlInterAnd2 and indAnd2, so it can
            // run after ParseObjectString without touching weAnd. Every call passes false as the
            // flag.
            weAnd2 = null;
            indAnd2 = 0;

            if (sObjstring.Contains("::") == false)
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }

            string[] multiCont = sObjstring.Split(new string[] { ">==>" }, StringSplitOptions.None);

            for (int inc = 0; inc < multiCont.Length; inc++)
            {
                string strSplit = multiCont[inc];
                // Same marker step as in ParseObjectString: a comma before "Index::" starts a new
                // part, and other commas stay inside the locator value.
                strSplit = Regex.Replace(strSplit, ",Index::", "^^jjIndex::", RegexOptions.IgnoreCase);

                string[] obParams = strSplit.Split(new string[] { "^^jj" }, StringSplitOptions.None);

                indAnd2 = 0;
                for (int incIndex = 0; incIndex < obParams.Length; incIndex++)
                {
                    string[] strParams = obParams[incIndex].Split(new[] { "::" }, StringSplitOptions.None);

                    string paramName = strParams[0];
                    string paramValue = strParams[1];

                    if (paramName.ToUpper().Equals("INDEX"))
                    {
                        // Parsed with int.Parse, so a non-numeric index throws out of this method
                        // into the caller's handler.
                        indAnd2 = int.Parse(paramValue);
                    }
                }

                for (int incIndex = 0; incIndex < obParams.Length; incIndex++)
                {
                    string[] strParams = obParams[incIndex].Split(new[] { "::" }, StringSplitOptions.None);
                    string paramName = strParams[0];
                    string paramValue = strParams[1];
                    
                    if (paramName.ToUpper().Equals("INDEX"))
                    {

                    }
                    else if (inc == 0)
                    {
                        // A failure at level 0 goes to setIdentifier2, which shows no message. A
                        // failure at a later level goes to setIdentifierNext2, which shows one
                        // because the flag passed here is false.
                        setIdentifier2(paramName, paramValue, false);
                    }
                    else
                    {
                        setIdentifierNext2(paramName, paramValue, false);
                    }

                }
            }
        }

        public void ParseMultiObjectString(string sObjstring)
        {
            // Single-level list lookup. It handles neither ">==>" nor Index, and only the text
            // between the first and second "::" is used as the value. The whole match list is kept
            // in wlAnd, so callers can count every match instead of taking one.
            if (sObjstring.Contains("::") == false)
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            string[] strSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string paramName = strSplit[0];
            string paramValue = strSplit[1];
            // Passes false, so a failing lookup shows a plain message box from setMultiIdentifier.
            setMultiIdentifier(paramName, paramValue, false);
        }

        public void ParseMultiObjectStringSup(string sObjstring)
        {
            // Same parsing as ParseMultiObjectString, including the oRep.GetObjects step for names
            // without "::".
            if (sObjstring.Contains("::") == false)
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            string[] strSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string paramName = strSplit[0];
            string paramValue = strSplit[1];

            // Passes true, so a failing lookup shows no message box and wlAnd keeps the list it
            // held before.
            setMultiIdentifier(paramName, paramValue, true);
        }

        public void ParseMultiObjectString2(string sObjstring)
        {
            // Fills wlAnd2 instead of wlAnd, with the same single-pair parsing as
            // ParseMultiObjectString.
            if (sObjstring.Contains("::") == false)
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }
            string[] strSplit = sObjstring.Split(new[] { "::" }, StringSplitOptions.None);
            string paramName = strSplit[0];
            string paramValue = strSplit[1];
            // setMultiIdentifier2 shows no message on failure whatever flag it gets.
            setMultiIdentifier2(paramName, paramValue, false);
        }

        /// <summary>
        /// This function sets the first parent typically with the web element 
        /// </summary>
        /// <param name="sBy"></param>
        /// <param name="sVal"></param>
        /// <param name="bSuppress"></param>
        private void setIdentifier(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                // The locator name is compared in upper case, so "xpath" and "XPath" both work,
                // and CSS is an alias for CSSSELECTOR. ACCESSIBILITYID uses the Appium finder, and
                // PREDICATE uses an iOS NSPredicate query; among the lookup methods shown, only
                // this one has a PREDICATE case. FindElements returns an empty list rather than
                // throwing when nothing matches, so a miss shows up at the index step below.
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInterAnd1 = Andriver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInterAnd1 = Andriver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInterAnd1 = Andriver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInterAnd1 = Andriver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInterAnd1 = Andriver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                    case "CSS":
                        wlInterAnd1 = Andriver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInterAnd1 = Andriver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInterAnd1 = Andriver.FindElements(By.PartialLinkText(sVal));
                        break;
                    case "ACCESSIBILITYID":
                        wlInterAnd1 = Andriver.FindElementsByAccessibilityId(sVal);
                        break;
                    case "PREDICATE":
                        wlInterAnd1 = Andriver.FindElements(OpenQA.Selenium.Appium.MobileBy.IosNSPredicate(sVal));
                        break;
                }
                // Taking an item by index turns an empty or too-short list into
                // ArgumentOutOfRangeException, which the catch handles; on that path weAnd is not
                // assigned.
                weAnd = wlInterAnd1[indAnd];
            }
            catch (Exception e)
            {
                // With bSuppress the failure is dropped so that Exist can keep polling. Otherwise
                // a plain message box shows only e.Message, with no Abort/Retry/Ignore choice, and
                // control goes back to the caller; the caller's next use of weAnd then raises its
                // own error.
                if (bSuppress == true)
                {
                    return;
                }
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// This function set the parent, like chaining i.e. using frame as parent of another element. 
        /// </summary>
        /// <param name="sBy"></param>
        /// <param name="sVal"></param>
        /// <param name="bSuppress"></param>
        private void setIdentifierNext(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                // Searches inside the element found at the level before, so matches come only from
                // that element's subtree. ACCESSIBILITYID is the one case that searches from
                // Andriver. If weAnd is already null because an earlier level failed, FindElements
                // on it throws NullReferenceException, which the catch handles.
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInterAnd1 = weAnd.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInterAnd1 = weAnd.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInterAnd1 = weAnd.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInterAnd1 = weAnd.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInterAnd1 = weAnd.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                    case "CSS":
                        wlInterAnd1 = weAnd.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInterAnd1 = weAnd.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInterAnd1 = weAnd.FindElements(By.PartialLinkText(sVal));
                        break;
                    case "ACCESSIBILITYID":
                        wlInterAnd1 = Andriver.FindElementsByAccessibilityId(sVal);
                        break;
                }
                // indAnd here is the index from this level's own Index part, or 0 when the level
                // has none.
                weAnd = wlInterAnd1[indAnd];
            }
            catch (Exception e)
            {
                // Cleared because weAnd still held the element from the level above. Without this,
                // a failed inner lookup would hand back the outer element as if it were the
                // target.
                weAnd = null;
                if (bSuppress == true)
                {
                    return;
                }
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        private void setIdentifierNext2(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                // Same as setIdentifierNext but reads and writes weAnd2 and wlInterAnd2, indexed
                // by indAnd2. A null weAnd2 from a failed earlier level throws into the catch.
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInterAnd2 = weAnd2.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInterAnd2 = weAnd2.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInterAnd2 = weAnd2.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInterAnd2 = weAnd2.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInterAnd2 = weAnd2.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                    case "CSS":
                        wlInterAnd2 = weAnd2.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInterAnd2 = weAnd2.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInterAnd2 = weAnd2.FindElements(By.PartialLinkText(sVal));
                        break;
                    case "ACCESSIBILITYID":
                        wlInterAnd2 = Andriver.FindElementsByAccessibilityId(sVal);
                        break;
                }
                // Index comes from indAnd2, which ParseObjectString2 resets to 0 for each level.
                weAnd2 = wlInterAnd2[indAnd2];
            }
            catch (Exception e)
            {
                // Cleared so that a failed inner level does not leave the outer element in weAnd2.
                weAnd2 = null;
                if (bSuppress == true)
                {
                    return;
                }
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        private void setIdentifier2(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                // First-level lookup for the second element slot. It takes the same locator names
                // as setIdentifier except PREDICATE, and searches from Andriver.
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlInterAnd2 = Andriver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlInterAnd2 = Andriver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlInterAnd2 = Andriver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlInterAnd2 = Andriver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlInterAnd2 = Andriver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                    case "CSS":
                        wlInterAnd2 = Andriver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlInterAnd2 = Andriver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlInterAnd2 = Andriver.FindElements(By.PartialLinkText(sVal));
                        break;
                    case "ACCESSIBILITYID":
                        wlInterAnd2 = Andriver.FindElementsByAccessibilityId(sVal);
                        break;
                }
                weAnd2 = wlInterAnd2[indAnd2];
            }
            catch (Exception e)
            {
                // Both outcomes end the method without a message, so a failed first-level lookup
                // here is always silent; weAnd2 stays null, as ParseObjectString2 set it.
                if (bSuppress == true)
                {
                    return;
                }
            }
        }

        private void setMultiIdentifier(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                // Keeps the whole match list instead of one element. An empty list is a normal
                // result here and no index is applied, so only exceptions from the driver itself,
                // such as a null Andriver or an invalid selector, reach the catch.
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlAnd = Andriver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlAnd = Andriver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlAnd = Andriver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlAnd = Andriver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlAnd = Andriver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                    case "CSS":
                        wlAnd = Andriver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlAnd = Andriver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlAnd = Andriver.FindElements(By.PartialLinkText(sVal));
                        break;
                    case "ACCESSIBILITYID":
                        wlAnd = Andriver.FindElementsByAccessibilityId(sVal);
                        break;
                }
            }
            catch (Exception e)
            {
                if (bSuppress == true)
                {
                    return;
                }
                // Shows only e.Message in a plain box; the caller then continues with wlAnd as it
                // was before this call.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        private void setMultiIdentifier2(string sBy, string sVal, bool bSuppress)
        {
            try
            {
                // List lookup into wlAnd2 with the same locator names as setMultiIdentifier.
                switch (sBy.ToUpper())
                {
                    case "XPATH":
                        wlAnd2 = Andriver.FindElements(By.XPath(sVal));
                        break;
                    case "ID":
                        wlAnd2 = Andriver.FindElements(By.Id(sVal));
                        break;
                    case "NAME":
                        wlAnd2 = Andriver.FindElements(By.Name(sVal));
                        break;
                    case "TAGNAME":
                        wlAnd2 = Andriver.FindElements(By.TagName(sVal));
                        break;
                    case "CLASSNAME":
                        wlAnd2 = Andriver.FindElements(By.ClassName(sVal));
                        break;
                    case "CSSSELECTOR":
                    case "CSS":
                        wlAnd2 = Andriver.FindElements(By.CssSelector(sVal));
                        break;
                    case "LINKTEXT":
                        wlAnd2 = Andriver.FindElements(By.LinkText(sVal));
                        break;
                    case "PARTIALLINKTEXT":
                        wlAnd2 = Andriver.FindElements(By.PartialLinkText(sVal));
                        break;
                    case "ACCESSIBILITYID":
                        wlAnd2 = Andriver.FindElementsByAccessibilityId(sVal);
                        break;
                }
            }
            catch (Exception e)
            {
                // The catch shows nothing in either mode; wlAnd2 keeps its previous list.
                if (bSuppress == true)
                {
                    return;
                }
            }
        }

        //******* Beginning of agent actions...

        /// <summary>
        /// Check if an object is present in this page.  If present, return true; otherwise, return false.  
        /// This keyword does not wait for the object to be loaded.
        /// </summary>
        /// <param name="sObjName"> Logical name of the object </param>
        /// <returns></returns>
        public bool Exist(string sObjstring)
        {
            // A zero timeout means exactly one attempt. On the first pass x is 0, which is not
            // greater than 0, and after one pass x is 100.
            int iTimeout = 0;
            // Cleared so that an element left by an earlier call cannot end the loop before the
            // first attempt.
            weAnd = null;
            int x = 0;
            do
            {
                if (x > iTimeout * 1000) break;

                try
                {
                    // Exceptions the parser does not catch itself, such as a non-numeric Index or
                    // a part without "::", are dropped here, so the loop counts them as a miss.
                    ParseObjectString(sObjstring, true);
                }
                catch
                {
                }

                // The sleep runs even after a successful attempt, so a found element still costs
                // 100 ms before the method returns.
                System.Threading.Thread.Sleep(100);
                // x counts the 100 ms slept on each pass.
                x = x + 100;
            } while (weAnd == null);

            // weAnd alone decides the result. When the answer is true, weAnd still holds the
            // element that was found.
            if (weAnd == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Check to see if this object exist in the window.  Provide the timeout so that the ScriptRunner
        /// will wait for the object to appear.
        /// Otherwise, if timeout is not provided, the function will return immediately stating that the 
        /// object does not exist.
        /// </summary>
        /// <param name="sObjstring"></param>
        /// <param name="Timer"></param>
        /// <returns></returns>
        public bool Exist(string sObjstring, int Timer)
        {
            // Cleared before the first attempt so that the loop test never sees an element left
            // from an earlier call.
            weAnd = null;

            int x = 0;
            do
            {
                // The break test runs before each attempt, so attempts happen at x = 0, 100, and
                // so on up to Timer*1000; Timer 2 allows 21 attempts. x counts only the sleeps, so
                // the time each lookup takes, including any implicit wait from SetImplicitWait,
                // makes the real wait longer. A negative Timer breaks before any attempt and
                // returns false.
                if (x > Timer * 1000) break;
                try
                {
                    // Lookups run with errors suppressed, so a miss produces no message box on any
                    // attempt.
                    ParseObjectString(sObjstring, true);
                }
                catch
                {
                }

                System.Threading.Thread.Sleep(100);
                x = x + 100;
            } while (weAnd == null);

            if (weAnd == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Make an Android engine active. The imeEngine is like "com.android.inputmethod.pinyin/.PinyinIME"
        /// </summary>
        /// <param name="imeEngine"></param>
        public void ActivateIMEEngine(string imeEngine)
        {
            try
            {
                // The engine id string goes to the driver unchanged. Any exception, including one
                // from a null Andriver, leads to the handler, where Retry repeats the call with
                // the same id.
                Andriver.ActivateIMEEngine(imeEngine);
            }
            catch (Exception e)
            {
                string sAction = "ActivateIMEEngine";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            // Retry calls this method again with the same engine id; a second
                            // failure opens another dialog.
                            ActivateIMEEngine(imeEngine);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function send the app to the background for the seconds indicated.
        /// </summary>
        /// <param name="iSec"></param>
        public void BackgroundApp(int iSec)
        {
            try
            {
                // iSec goes straight to the driver, so its allowed range is whatever the driver
                // accepts; this wrapper checks nothing. Retry repeats the call with the same
                // number of seconds.
                Andriver.BackgroundApp(iSec);
            }
            catch (Exception e)
            {
                string sAction = "BackgroundApp";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            BackgroundApp(iSec);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// Close the specific window. Not all application has to implement Close function. Notepad does appear to
        /// use the close.
        /// </summary>
        public void Close()
        {
            try
            {
                // Closes through the current session's Close. Andriver keeps its reference
                // afterwards, so later calls still go to the same driver object.
                Andriver.Close();
            }
            catch (Exception e)
            {
                string sAction = "Close";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Close();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function closes the specific application. 
        /// </summary>
        public void CloseApp()
        {
            try
            {
                // Calls the driver's CloseApp. Andriver and the session stay in place, so
                // LaunchApp can start the app again on the same session.
                Andriver.CloseApp();
            }
            catch (Exception e)
            {
                string sAction = "CloseApp";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            CloseApp();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Deactive the IME engine. If no engine is active, an error is thrown.
        /// </summary>
        public void DeactiveIMEEngine()
        {
            try
            {
                // Calls the driver's DeactiveIMEEngine. Any exception it throws goes to the
                // handler below, and Retry repeats the call.
                Andriver.DeactiveIMEEngine();
            }
            catch (Exception e)
            {
                string sAction = "DeactiveIMEEngine";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            DeactiveIMEEngine();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Dispose of the running Android instance. 
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Disposes the driver object in Andriver. The reference stays in Andriver and in
                // any parking slot that shares it, so nothing here points Andriver at a new
                // session. The class does not declare IDisposable; this is a script action with
                // the same name.
                Andriver.Dispose();
            }
            catch (Exception e)
            {
                string sAction = "Dispose";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Dispose();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function execute the Javascript string. 
        /// </summary>
        /// <param name="sScript"></param>
        /// <returns></returns>
        public string ExecuteScript(string sScript)
        {
            try
            {
                // The script runs in the current context, and its return value is turned into text
                // with ToString. A script that returns nothing gives null, so ToString throws
                // NullReferenceException and the call ends in the handler, returning an empty
                // string unless a Retry succeeds.
                return Andriver.ExecuteScript(sScript).ToString();
            }
            catch (Exception e)
            {
                string sAction = "ExecuteScript";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            // Retry returns the nested call's result, so a retry that succeeds
                            // gives the caller the script's value. Abort and Ignore fall through
                            // to the empty string below.
                            return ExecuteScript(sScript);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return "";
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// This function returns the Applicaiont string for the given language. For example : en
        /// </summary>
        /// <param name="sScript"></param>
        /// <returns></returns>
        public string GetAppStrings(string sScript)
        {
            // For a dictionary with the keys title and ok, the text looks like "title=Hello;
            // ok=OK". An empty dictionary gives an empty string, the same text a failure returns.
            try
            {
                // The second argument is null, so only the language is passed and no string file
                // is named. The strings come back as key=value pairs joined by "; ".
                return string.Join("; ", Andriver.GetAppStringDictionary(sScript, null).Select(kv => kv.Key + "=" + kv.Value));
            }
            catch (Exception e)
            {
                string sAction = "GetAppStrings";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            // Retry hands back the nested call's joined string; the other choices
                            // end with an empty string.
                            return GetAppStrings(sScript);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return "";
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// This function returns the hashcode of the AndriverInstance.
        /// </summary>
        /// <returns></returns>
        public int GetHashcode()
        {
            try
            {
                // A null Andriver throws NullReferenceException here, which ends in the handler
                // with -1 as the result.
                return Andriver.GetHashCode();
            }
            catch (Exception e)
            {
                string sAction = "GetHashcode";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetHashcode();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    // -1 is the result after Abort or Ignore, and also without popups.
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }

        /// <summary>
        /// This function returns the active IME engine.  It would throw an error if none is active.
        /// </summary>
        /// <returns></returns>
        public string GetIMEActiveEngine()
        {
            try
            {
                // Returns the id text the driver reports for the active engine. After a failure,
                // the result is an empty string once the report is made.
                return Andriver.GetIMEActiveEngine();
            }
            catch (Exception e)
            {
                string sAction = "GetIMEActiveEngine";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetIMEActiveEngine();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return "";
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// This function save teh screenshot to the indicated path. 
        /// Note: The image is saved in JPEG format. You could also use the file path for future usage.
        /// </summary>
        /// <param name="sPath"></param>
        public void GetScreenshot(string sPath)
        {
            try
            {
                // The format is fixed to JPEG, whatever extension sPath has, so a path ending in
                // .png still receives JPEG data. The folder must already exist; otherwise
                // SaveAsFile throws and the handler runs.
                Andriver.GetScreenshot().SaveAsFile(sPath, ScreenshotImageFormat.Jpeg);
            }
            catch (Exception e)
            {
                string sAction = "GetScreenshot";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            // Retry takes a fresh screenshot instead of saving the earlier one
                            // again.
                            GetScreenshot(sPath);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function is only supported on Android platform. It is used to hide the keyboard.
        /// </summary>
        public void HideKeyboard()
        {
            try
            {
                // Calls the driver's HideKeyboard with no arguments. Any exception goes to the
                // handler, and Retry repeats the call.
                Andriver.HideKeyboard();
            }
            catch (Exception e)
            {
                string sAction = "HideKeyboard";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            HideKeyboard();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function install the specific Application by using the App path.
        /// </summary>
        /// <param name="sAppPath"></param>
        public void InstallApp(string sAppPath)
        {
            try
            {
                // The path is sent to the Appium server and read there, not in this process, so it
                // must be valid on the machine where the server runs.
                Andriver.InstallApp(sAppPath);
            }
            catch (Exception e)
            {
                string sAction = "InstallApp";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            InstallApp(sAppPath);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function returns true if teh specific app is already installed.Otherwise, it returns false.
        /// </summary>
        /// <param name="sAppPath"></param>
        /// <returns></returns>
        public bool IsAppInstalled(string sAppPath)
        {
            try
            {
                // The argument goes to the driver's IsAppInstalled unchanged. After a failure the
                // method returns false, the same value as for an app that is not installed.
                return Andriver.IsAppInstalled(sAppPath);
            }
            catch (Exception e)
            {
                string sAction = "IsAppInstalled";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            // Retry returns the nested result, so a retry that succeeds reports
                            // the real installed state.
                            return IsAppInstalled(sAppPath);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return false;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return false;
                }
            }
        }

        /// <summary>
        /// This function returns true if the IME is active. Otherwise, it returns false.
        /// </summary>
        /// <returns></returns>
        public bool IsIMEActive()
        {
            try
            {
                // Returns the driver's IME state. After a failure the result is false once the
                // report is made.
                return Andriver.IsIMEActive();
            }
            catch (Exception e)
            {
                string sAction = "IsIMEActive";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return IsIMEActive();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return false;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return false;
                }
            }
        }

        /// <summary>
        /// This function presses the key with the given Android key code.
        /// </summary>
        /// <param name="iKeyCode"></param>
        public void KeyEvent(int iKeyCode)
        {
            try
            {
                // The integer is sent as a key code with no range check. The return inside the try
                // only ends the method early; the catch runs only if PressKeyCode throws.
                Andriver.PressKeyCode(iKeyCode);
                return;
            }
            catch (Exception e)
            {
                string sAction = "KeyEvent";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            KeyEvent(iKeyCode);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function launches the application. Use this after you have stopped the application.
        /// </summary>
        public void LaunchApp()
        {
            try
            {
                // Calls the driver's LaunchApp on the current session, the counterpart of CloseApp
                // above.
                Andriver.LaunchApp();
            }
            catch (Exception e)
            {
                string sAction = "LaunchApp";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            LaunchApp();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function locks the device for iSec seconds.
        /// </summary>
        /// <param name="iSec"></param>
        public void LockDevice(int iSec)
        {
            try
            {
                // iSec goes to the driver's Lock; this wrapper adds no wait of its own.
                Andriver.Lock(iSec);
            }
            catch (Exception e)
            {
                string sAction = "LockDevice";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            LockDevice(iSec);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function quits teh specific driver. 
        /// </summary>
        public void Quit()
        {
            try
            {
                // Ends the session through Quit. Andriver and any parking slot still hold the
                // object, so the next session comes from GetAndroidDriver or GetIOSDriver.
                Andriver.Quit();
            }
            catch (Exception e)
            {
                string sAction = "Quit";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Quit();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Remove the specific Android app. 
        /// </summary>
        /// <param name="sAppPath"></param>
        /// <returns></returns>
        public void RemoveApp(string sAppID)
        {
            try
            {
                // sAppID goes to the driver's RemoveApp unchanged.
                Andriver.RemoveApp(sAppID);
            }
            catch (Exception e)
            {
                string sAction = "RemoveApp";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            RemoveApp(sAppID);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Reset the specific android app.
        /// </summary>
        /// <param name="sAppPath"></param>
        /// <returns></returns>
        public void ResetApp()
        {
            try
            {
                // Calls the driver's ResetApp on the current session; Retry repeats the call.
                Andriver.ResetApp();
            }
            catch (Exception e)
            {
                string sAction = "ResetApp";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            ResetApp();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function currently does not scroll; it is kept for script compatibility.
        /// </summary>
        /// <param name="sText"></param>
        public void ScrollTo(string sText)
        {
            try
            {

            }
            catch (Exception e)
            {
                string sAction = "ScrollTo";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            ScrollTo(sText);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function currently does not scroll; it is kept for script compatibility.
        /// </summary>
        /// <param name="sText"></param>
        public void ScrollToExact(string sText)
        {
            try
            {

            }
            catch (Exception e)
            {
                string sAction = "ScrollToExact";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            ScrollToExact(sText);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the context of the application. For example: NATIVE_APP or WEBVIEW
        /// </summary>
        /// <param name="sAppPath"></param>
        /// <returns></returns>
        public void SetContext(string sContext)
        {
            try
            {
                // Setting Context switches the session, so element lookups and ExecuteScript
                // afterwards run in that context. The valid names are the entries of
                // Andriver.Contexts, which GetContext reads by index.
                Andriver.Context = sContext;
            }
            catch (Exception e)
            {
                string sAction = "SetContext";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetContext(sContext);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function returns the current context. The context could be "NATIVE_APP" or "WEBVIEW"
        /// </summary>
        /// <returns></returns>
        public string GetCurrentContext()
        {
            // This method has no handler, so any exception, including one from a null Andriver,
            // goes straight to the caller.
            return Andriver.Context;
        }


        /// <summary>
        /// This function returns the context based on the index. For example: 0 returns NATIVE_APP and 1 returns"WEBVIEW" 
        /// </summary>
        /// <returns></returns>
        public string GetContext(int Index)
        {
            try
            {
                // Index is zero-based into the driver's Contexts list, which is read fresh on each
                // call. For Contexts ["NATIVE_APP", "WEBVIEW_1"], Index 1 returns "WEBVIEW_1". An
                // index at or past the count throws ArgumentOutOfRangeException, and after the
                // report the result is an empty string.
                return Andriver.Contexts[Index];
            }
            catch (Exception e)
            {
                string sAction = "GetContext";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            // Retry reads Contexts again, so a context that appeared in the
                            // meantime can be found on the second try.
                            return GetContext(Index);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return "";
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return "";
                }
            }
        }


        /// <summary>
        /// This function returns the context count of the mobile application. 
        /// </summary>
        /// <returns></returns>
        public int GetContextCount()
        {
            try
            {
                // Valid indexes for GetContext run from 0 to this count minus 1. -1 is the result
                // after a failure, since a real count cannot be negative.
                return Andriver.Contexts.Count;
            }
            catch (Exception e)
            {
                string sAction = "GetContextCount";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetContextCount();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }
        /// <summary>
        /// This function returns the webpage source.
        /// </summary>
        /// <returns></returns>
        public string GetPageSource()
        {
            try
            {
                // The page getters return null after a failure, while the context and IME getters
                // return an empty string.
                return Andriver.PageSource.ToString();
            }
            catch (Exception e)
            {
                string sAction = "GetPageSource";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetPageSource();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// This function rerturns the web page title.
        /// </summary>
        /// <returns></returns>
        public string GetPageTitle()
        {
            try
            {
                // Title is read from the current session in its current context.
                return Andriver.Title.ToString();
            }
            catch (Exception e)
            {
                string sAction = "GetPageTitle";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetPageTitle();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }


        /// <summary>
        /// This function returns the web page URL.
        /// </summary>
        /// <returns></returns>
        public string GetPageURL()
        {
            try
            {
                // Returns the address of the page currently loaded in the session; null after a
                // failure.
                return Andriver.Url.ToString();
            }
            catch (Exception e)
            {
                string sAction = "GetPageURL";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetPageURL();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// This function sets the page URL.  sURL is a String value.
        /// </summary>
        /// <param name="surl"></param>
        public void SetPageURL(string surl)
        {
            try
            {
                // Setting Url loads the page, as NavigateToUrl does.
                Andriver.Url = surl;
            }
            catch (Exception e)
            {
                string sAction = "SetPageURL";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetPageURL(surl);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the orientation of the mobile web page. 
        /// </summary>
        /// <param name="surl"></param>
        public void SetOrientation(string surl)
        {
            try
            {
                // Matching ignores case, so "landscape" works. Any other value falls through the
                // switch and changes nothing, without an error.
                switch (surl.ToUpper())
                {
                    case "LANDSCAPE":
                        Andriver.Orientation = ScreenOrientation.Landscape;
                        break;
                    case "PORTRAIT":
                        Andriver.Orientation = ScreenOrientation.Portrait;
                        break;
                }
            }

            catch (Exception e)
            {
                string sAction = "SetOrientation";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetOrientation(surl);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function returns the orientation of the mobile web page.  Either "Landscape" or  "Portrait"
        /// </summary>
        /// <returns></returns>
        public string GetOrientation()
        {
            try
            {
                // The enum name is returned, so the text is "Landscape" or "Portrait", which
                // SetOrientation accepts back.
                return Andriver.Orientation.ToString();
            }
            catch (Exception e)
            {
                string sAction = "GetOrientation";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetOrientation();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }


        /// <summary>
        /// This function call touchAction perform
        /// </summary>
        public void Perform_TouchAction()
        {
            try
            {
                // Reads touchChain directly, so with no step added since the last
                // Reset_TouchAction the field is null and the call ends in the handler. Performing
                // does not clear the field, so the same object stays in use until
                // Reset_TouchAction.
                touchChain.Perform();
            }
            catch (Exception e)
            {
                string sAction = "Perform_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Perform_TouchAction();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function call touchAction press at the indicated x and y.
        /// </summary>
        public void Press_TouchAction(double ix, double iy)
        {
            try
            {
                // Adds a press at screen coordinates through Touch, which creates the chain on
                // first use. Nothing reaches the device until Perform_TouchAction or
                // PerformMultiAction_TouchAction.
                Touch.Press(ix, iy);
            }
            catch (Exception e)
            {
                string sAction = "Press_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Press_TouchAction(ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function call touchAction press at the indicated x and y offset of the reference element.
        /// </summary>
        public void Press_TouchAction(string str, double ix, double iy)
        {
            try
            {
                // The element is found with reporting on, then passed with x and y, so the
                // coordinates are given relative to that element.
                ParseObjectString(str);
                Touch.Press(weAnd, ix, iy);
            }
            catch (Exception e)
            {
                string sAction = "Press_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Press_TouchAction(str, ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function release the finger from the mobile element.
        /// </summary>
        public void Release_TouchAction()
        {
            try
            {
                // Adds a release to the chain; it ends whatever press or long press is open in the
                // same chain.
                Touch.Release();
            }
            catch (Exception e)
            {
                string sAction = "Release_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Release_TouchAction();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function performs touchAction single tap at the x and y for a reference element.  The lng is 
        /// for movement duration. It is in microseconds.
        /// </summary>
        public void Tap_TouchAction(string str, double ix, double iy, long ilng)
        {
            try
            {
                // The lookup runs before the step is added. ilng goes through unchanged as Tap's
                // last argument.
                ParseObjectString(str);
                Touch.Tap(weAnd, ix, iy, ilng);
            }
            catch (Exception e)
            {
                string sAction = "Tap_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Tap_TouchAction(str, ix, iy, ilng);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function performs touchAction single tap at the x and y.  The lng is 
        /// for movement duration. It is in microseconds.
        /// </summary>
        public void Tap_TouchAction(double ix, double iy, long ilng)
        {
            try
            {
                // Screen-coordinate tap added through Touch, with ilng passed unchanged as the
                // last argument.
                Touch.Tap(ix, iy, ilng);
            }
            catch (Exception e)
            {
                string sAction = "Tap_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Tap_TouchAction(ix, iy, ilng);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function performs touchAction single tap at the x and y.  
        /// </summary>
        public void Tap_TouchAction(double ix, double iy)
        {
            try
            {
                // Passing null as the last argument leaves that value unset; this is the only
                // difference from the three-argument overload.
                Touch.Tap(ix, iy, null);
            }
            catch (Exception e)
            {
                string sAction = "Tap_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Tap_TouchAction(ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function performs touchAction wait for the specified long variable. 
        /// </summary>
        public void Wait_TouchAction(long ilng)
        {
            try
            {
                // Adds a wait step of ilng to the chain; the pause happens on the device when the
                // chain is performed, not here.
                Touch.Wait(ilng);
            }
            catch (Exception e)
            {
                string sAction = "Wait_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Wait_TouchAction(ilng);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function performs multiAction perform on the multiple mobile elements.
        /// </summary>
        public void PerformMultiAction_TouchAction()
        {
            // The chain that the touch-action calls built is added to a new MultiAction, which is
            // then performed.
            MultiAction multiAction = new MultiAction(Andriver);
            // touchChain is added as it is, not through Touch, so when no step has been built
            // since the last reset the value added is null. This method has no handler, so any
            // exception goes straight to the script caller.
            multiAction.Add(touchChain);
            Andriver.PerformMultiAction(multiAction);
        }

        /// <summary>
        /// This function reset multiAction
        /// </summary>
        public void Reset_TouchAction()
        {
            // Dropping the reference makes the next Touch access build a fresh chain on whatever
            // Andriver is at that moment. This is also how a chain moves over to a newly unparked
            // driver.
            touchChain = null;
        }

        /// <summary>
        /// This function performs touchAction cancel if something goes wrong
        /// </summary>
        public void Cancel_TouchAction()
        {
            try
            {
                // Also reads touchChain directly, and does not set it to null, so
                // Reset_TouchAction is still needed to start a new chain object.
                touchChain.Cancel();
            }
            catch (Exception e)
            {
                string sAction = "Cancel_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Cancel_TouchAction();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function performs long press at the specified x and y on the android element.
        /// </summary>
        public void LongPress_TouchAction(double ix, double iy)
        {
            try
            {
                // Adds a long press at screen coordinates; a following Release_TouchAction in the
                // same chain ends it.
                Touch.LongPress(ix, iy);
            }
            catch (Exception e)
            {
                string sAction = "LongPress_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            LongPress_TouchAction(ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function performs touchAction longpress at the x,and y for the reference element.
        /// </summary>
        public void LongPress_TouchAction(string str, double ix, double iy)
        {
            try
            {
                // The element is located first, with errors reported, and the long press is then
                // tied to it at offsets x and y.
                ParseObjectString(str);
                Touch.LongPress(weAnd, ix, iy);
            }
            catch (Exception e)
            {
                string sAction = "LongPress_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            LongPress_TouchAction(str, ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function moves the touchAction to the specified x,y for android element.
        /// </summary>
        public void MoveTo_TouchAction(double ix, double iy)
        {
            try
            {
                // Adds a move to screen coordinates; it only has an effect on the device between a
                // press and a release in the same chain.
                Touch.MoveTo(ix, iy);
            }
            catch (Exception e)
            {
                string sAction = "MoveTo_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MoveTo_TouchAction(ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function moves the touchAction to the specified x and y for the reference element.
        /// </summary>
        public void MoveTo_TouchAction(string str, double ix, double iy)
        {
            try
            {
                // Looks up the element first and then adds a move to x and y relative to it.
                ParseObjectString(str);
                Touch.MoveTo(weAnd, ix, iy);
            }
            catch (Exception e)
            {
                string sAction = "MoveTo_TouchAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MoveTo_TouchAction(str, ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the implicit wait time for the web driver.
        /// </summary>
        public void SetImplicitWait(double iSec)
        {
            try
            {
                // The value is in seconds and may be fractional; 2.5 becomes 2500 ms. It changes
                // how long every FindElements call in the lookup methods waits for a first match,
                // so it also lengthens each Exist attempt.
                Andriver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(iSec);
            }
            catch (Exception e)
            {
                string sAction = "SetImplicitWait";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    string stackTrace = Script.engine.GetStackTrace();
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetImplicitWait(iSec);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the page load time for the driver.
        /// </summary>
        public void SetPageLoadTimeout(double iSec)
        {
            try
            {
                // Seconds, fractional allowed, converted with TimeSpan.FromSeconds as in
                // SetImplicitWait.
                Andriver.Manage().Timeouts().PageLoad = TimeSpan.FromSeconds(iSec);
            }
            catch (Exception e)
            {
                // Failures are reported under the text "SetPageLaodTimeout".
                string sAction = "SetPageLaodTimeout";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetPageLoadTimeout(iSec);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the Script Timeout for the driver.
        /// </summary>
        public void SetScriptTimeout(double iSec)
        {
            try
            {
                // Sets the asynchronous script timeout. ExecuteScript above runs scripts
                // synchronously, so this limit applies to async script calls.
                Andriver.Manage().Timeouts().AsynchronousJavaScript = TimeSpan.FromSeconds(iSec);
            }
            catch (Exception e)
            {
                string sAction = "SetScriptTimeout";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetScriptTimeout(iSec);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function maximize the current window.
        /// </summary>
        public void MaximizeWindow()
        {
            try
            {
                // Window commands act on the session's current window. Any exception, including
                // one from the session not supporting the command, goes to the handler.
                Andriver.Manage().Window.Maximize();
            }
            catch (Exception e)
            {
                string sAction = "MaximizeWindow";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MaximizeWindow();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function minimize the window.
        /// </summary>
        public void MinimizeWindow()
        {
            try
            {
                // Minimizes the current window; Retry repeats the call.
                Andriver.Manage().Window.Minimize();
            }
            catch (Exception e)
            {
                string sAction = "MinimizeWindow";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MinimizeWindow();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function puts the current window in the full size.
        /// </summary>
        public void FullScreen()
        {
            try
            {
                // Switches the current window to full screen; failures go to the usual handler.
                Andriver.Manage().Window.FullScreen();
            }
            catch (Exception e)
            {
                string sAction = "FullScreen";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            FullScreen();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the position of the current window.
        /// </summary>
        /// <param name="ix"></param>
        /// <param name="iy"></param>
        public void SetWindowPosition(int ix, int iy)
        {
            try
            {
                // ix and iy become a System.Drawing.Point for the window's top-left corner, in
                // pixels.
                Andriver.Manage().Window.Position = new System.Drawing.Point(ix,iy);
            }
            catch (Exception e)
            {
                string sAction = "SetWindowPosition";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetWindowPosition(ix, iy);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function navigates to the new URL. For the first version, I used for old fashion HTML based site. 
        /// Likely won't work well for rich internet site.
        /// </summary>
        /// <param name="surl"></param>
        public void NavigateToUrl(string surl)
        {
            try
            {
                // Loads surl in the current session, as the setter in SetPageURL does.
                Andriver.Navigate().GoToUrl(surl);
            }
            catch (Exception e)
            {
                string sAction = "NavigateToUrl";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            NavigateToUrl(surl);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function navigates to the previous page.
        /// </summary>
        public void NavigateBack()
        {
            try
            {
                // Moves one step back in the session's history.
                Andriver.Navigate().Back();
            }
            catch (Exception e)
            {
                string sAction = "NavigateBack";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            NavigateBack();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function navigates to the next page.
        /// </summary>
        public void NavigateForward()
        {
            try
            {
                // Moves one step forward in the session's history; it only has a page to go to
                // after NavigateBack.
                Andriver.Navigate().Forward();
            }
            catch (Exception e)
            {
                string sAction = "NavigateForward";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            NavigateForward();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function refreshes the current page.
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Reloads the current page.
                Andriver.Navigate().Refresh();
            }
            catch (Exception e)
            {
                string sAction = "Refresh";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Refresh();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the next command to the active element. 
        /// </summary>
        public void SwitchToActiveElement(string surl)
        {
            try
            {
                Andriver.SwitchTo().ActiveElement();
            }
            catch (Exception e)
            {
                string sAction = "SwitchToActiveElement";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SwitchToActiveElement(surl);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the command to the alert element.
        /// </summary>
        public void SwitchToAlert()
        {
            try
            {
                // Throws NoAlertPresentException when no alert is open, which leads to the
                // handler. The alert object returned is not kept, and each *_Alert method below
                // switches to the alert again on every call.
                Andriver.SwitchTo().Alert();
            }
            catch (Exception e)
            {
                string sAction = "SwitchToAlert";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SwitchToAlert();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the next command to the current default content.
        /// </summary>
        public void SwitchToDefaultContent()
        {
            try
            {
                // Leaves every frame and returns to the top-level document, undoing SwitchToFrame
                // calls of any depth.
                Andriver.SwitchTo().DefaultContent();
            }
            catch (Exception e)
            {
                string sAction = "SwitchToDefaultContent";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SwitchToDefaultContent();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the next frame by the frame index.
        /// </summary>
        public void SwitchToFrame(int iIndex)
        {
            try
            {
                // iIndex is the zero-based index of a frame inside the currently selected
                // document.
                Andriver.SwitchTo().Frame(iIndex);
            }
            catch (Exception e)
            {
                string sAction = "SwitchToFrame";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SwitchToFrame(iIndex);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the next frame by the name of the frame passed in.
        /// </summary>
        public void SwitchToFrame(string str)
        {
            try
            {
                // A string with "::" is a locator: the frame element is found with
                // ParseObjectString and switched to by element. Any other string goes to Frame
                // directly as a frame name or id, so here, unlike the element methods, a plain
                // name is not passed to oRep.GetObjects.
                if (str.Contains("::"))
                {
                    ParseObjectString(str);
                    Andriver.SwitchTo().Frame(weAnd);
                }
                else
                {
                    Andriver.SwitchTo().Frame(str);
                }
            }
            catch (Exception e)
            {
                string sAction = "SwitchToFrame";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SwitchToFrame(str);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function sets the next frame by the parent frame.
        /// </summary>
        public void SwitchToParentFrame()
        {
            try
            {
                // Moves up one frame level from the current frame.
                Andriver.SwitchTo().ParentFrame();
            }
            catch (Exception e)
            {
                string sAction = "SwitchToParentFrame";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SwitchToParentFrame();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        //***** Window Management Functions *****

        /// <summary>
        /// This function returns the window count of the current driver.
        /// </summary>
        /// <returns></returns>
        public int GetWindowCount()
        {
            try
            {
                // Counts the handles the driver returns right now; -1 after a failure.
                var window = Andriver.WindowHandles;
                return window.Count();
            }
            catch (Exception e)
            {
                string sAction = "GetWindowCount";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetWindowCount();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }

        /// <summary>
        /// This function point to the specific windows by the Index. The index are 0 based. 
        /// </summary>
        /// <param name="Index"></param>
        public void SetWindow(int Index)
        {
            try
            {
                // Handles are read fresh on each call, so Index 1 means the second handle in the
                // order the driver returns them at that moment. An Index at or past the count
                // throws ArgumentOutOfRangeException into the handler.
                var window = Andriver.WindowHandles;
                Andriver.SwitchTo().Window(window[Index]);
            }
            catch (Exception e)
            {
                // Failures are reported under the text "SetWindows".
                string sAction = "SetWindows";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetWindow(Index);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        // **************** Action code ******************

        /// <summary>
        /// This function initialize the action class which is used for different web functions.
        /// </summary>
        public void InitializeAction()
        {
            try
            {
                // Builds a new Actions on the current Andriver, replacing any earlier builder
                // along with its queued steps. Until this has run once, ac is null and every
                // *_Action method throws NullReferenceException into its handler.
                ac = new Actions(Andriver);
            }
            catch (Exception e)
            {
                string sAction = "InitializeAction";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            InitializeAction();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function build and perform action through the action class for any mobile action that could be done by the Actions class.
        /// </summary>
        public void BuildAndPerform_Action()
        {
            try
            {
                // Steps queued by the *_Action methods reach the device only here, in the order
                // they were queued.
                ac.Build().Perform();
            }
            catch (Exception e)
            {
                string sAction = "BuildAndPerform_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            BuildAndPerform_Action();
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function drags the reference element to the indicated drag and drop element. 
        /// </summary>
        public void DragAndDrop_Action(string sObjstring, string sObjstring1)
        {
            try
            {
                // The source goes into weAnd and the target into weAnd2 through the second parser,
                // so the second lookup cannot overwrite the first. DragAndDrop only queues the
                // step on ac.
                ParseObjectString(sObjstring);
                ParseObjectString2(sObjstring1);
                ac.DragAndDrop(weAnd, weAnd2);
            }
            catch (Exception e)
            {
                string sAction = "DragAndDrop_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            DragAndDrop_Action(sObjstring, sObjstring1);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function drags the reference element to the indicated x and y offset. 
        /// </summary>
        public void DragAndDrop_Action(string sObjstring, int x, int y)
        {
            try
            {
                // x and y are pixel offsets from the element; 100, 0 drags 100 px to the right.
                // The step is queued until BuildAndPerform_Action.
                ParseObjectString(sObjstring);
                ac.DragAndDropToOffset(weAnd, x, y);
            }
            catch (Exception e)
            {
                string sAction = "DragAndDrop_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            DragAndDrop_Action(sObjstring, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function click the reference element on an android page.
        /// </summary>
        public void Click_Action(string sObjstring)
        {
            try
            {
                // Unlike Click, which clicks at once, this only queues a click on the found
                // element in ac.
                ParseObjectString(sObjstring);
                ac.Click(weAnd);
            }
            catch (Exception e)
            {
                string sAction = "Click_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Click_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function click and hold the mouse on the reference element on an android page.
        /// </summary>
        public void ClickAndHold_Action(string sObjstring)
        {
            try
            {
                // Queues a press with no release; Release_Action queues the matching release.
                ParseObjectString(sObjstring);
                ac.ClickAndHold(weAnd);
            }
            catch (Exception e)
            {
                string sAction = "ClickAndHold_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            ClickAndHold_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function performs context click on the reference element.
        /// </summary>
        public void ClickContext_Action(string sObjstring)
        {
            try
            {
                // Queues a context click on the found element, run with the rest of the queue.
                ParseObjectString(sObjstring);
                ac.ContextClick(weAnd);
            }
            catch (Exception e)
            {
                string sAction = "ClickContext_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            ClickContext_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function double clicks the the reference mobile element.
        /// </summary>
        public void DoubleClick_Action(string sObjstring)
        {
            try
            {
                // Queues a double click on the found element, run with the rest of the queue.
                ParseObjectString(sObjstring);
                ac.DoubleClick(weAnd);
            }
            catch (Exception e)
            {
                string sAction = "DoubleClick_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            DoubleClick_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function perform keydown Action for the reference mobile element.
        /// </summary>
        public void KeyDown_Action(string sObjstring, string key)
        {
            try
            {
                // key is passed as given, not through ProcessKey, so text such as "{Shift}" is not
                // converted here. Selenium's KeyDown accepts only modifier keys and throws
                // ArgumentException for others, which leads to the handler.
                ParseObjectString(sObjstring);
                ac.KeyDown(weAnd, key);
            }
            catch (Exception e)
            {
                string sAction = "KeyDown_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            KeyDown_Action(sObjstring, key);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function performs keyup Action on the reference mobile element.
        /// </summary>
        public void KeyUp_Action(string sObjstring, string key)
        {
            try
            {
                // Same rules as KeyDown_Action: the key must be a modifier value, not a brace
                // token.
                ParseObjectString(sObjstring);
                ac.KeyUp(weAnd, key);
            }
            catch (Exception e)
            {
                string sAction = "KeyUp_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            KeyUp_Action(sObjstring, key);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }

        }


        /// <summary>
        /// This function moves the cursor/mouse based on the x and y offset.
        /// </summary>
        public void MoveByOffset_Action(int x, int y)
        {
            try
            {
                // The offsets are relative to the pointer's current position in the queued
                // sequence, not to any element.
                ac.MoveByOffset(x, y);
            }
            catch (Exception e)
            {
                string sAction = "MoveByOffset_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MoveByOffset_Action(x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function moves the cursor/mouse to the reference mobile element. 
        /// </summary>
        public void MoveToElement_Action(string sObjstring)
        {
            try
            {
                // Queues a move of the pointer to the found element.
                ParseObjectString(sObjstring);
                ac.MoveToElement(weAnd);
            }
            catch (Exception e)
            {
                string sAction = "MoveToElement_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MoveToElement_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function moves the cursor/mouse to the specific mobile element.
        /// </summary>
        public void MoveToElement_Action(string sObjstring, int x, int y)
        {
            try
            {
                // Queues a move to the found element shifted by x and y pixels.
                ParseObjectString(sObjstring);
                ac.MoveToElement(weAnd, x, y);
            }
            catch (Exception e)
            {
                string sAction = "MoveToElement_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            MoveToElement_Action(sObjstring, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function release the mouse on the reference mobile element.
        /// </summary>
        public void Release_Action(string sObjstring)
        {
            try
            {
                // Queues a release over the found element; it pairs with ClickAndHold_Action.
                ParseObjectString(sObjstring);
                ac.Release(weAnd);
            }
            catch (Exception e)
            {
                string sAction = "Release_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Release_Action(sObjstring);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function send keys to the reference mobile element.
        /// </summary>
        public void SendKey_Action(string sObjstring, string skey)
        {
            try
            {
                // Brace tokens such as {Enter} are converted by ProcessKey before queuing, the
                // same as in SendKeys.
                ParseObjectString(sObjstring);
                ac.SendKeys(weAnd, ProcessKey(skey));
            }
            catch (Exception e)
            {
                string sAction = "SendKey_Action";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SendKey_Action(sObjstring, skey);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the altitude location.
        /// </summary>
        public void SetAltitude(double iAlt)
        {
            // The current location is read first, so latitude and longitude keep their values:
            // starting from 10, 20, 0, SetAltitude(150) sends 10, 20, 150.
            try
            {
                // The Location is read from the driver, one field of it is assigned, and it is sent
                // back.
                Location loc = Andriver.Location;
                loc.Altitude = iAlt;
                Andriver.Location = loc;
            }
            catch (Exception e)
            {
                string sAction = "SetAltitude";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetAltitude(iAlt);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the latitude location.
        /// </summary>
        public void SetLatitude(double iAlt)
        {
            try
            {
                // Same read, change, write order as SetAltitude, so only the latitude changes; the
                // value of iAlt is written to Latitude.
                Location loc = Andriver.Location;
                loc.Latitude = iAlt;
                Andriver.Location = loc;
            }
            catch (Exception e)
            {
                string sAction = "SetLatitude";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetLatitude(iAlt);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sets the longitude location.
        /// </summary>
        public void SetLongitude(double iAlt)
        {
            try
            {
                // Same read, change, write order; only Longitude takes the value of iAlt, and the
                // other two fields are sent back unchanged.
                Location loc = Andriver.Location;
                loc.Longitude = iAlt;
                Andriver.Location = loc;
            }
            catch (Exception e)
            {
                string sAction = "SetLongitude";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SetLongitude(iAlt);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function gets the altitude position.
        /// </summary>
        public double GetAltitude()
        {
            try
            {
                // The full Location is read from the driver and one field is returned; -1 is the
                // result after a failure.
                return Andriver.Location.Altitude;
            }
            catch (Exception e)
            {
                string sAction = "GetAltitude";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetAltitude();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }

        /// <summary>
        /// This function gets the lattitude position.
        /// </summary>
        public double GetLatitude()
        {
            try
            {
                // Reads the full Location and returns its Latitude field; -1 after a failure.
                return Andriver.Location.Latitude;
            }
            catch (Exception e)
            {
                string sAction = "GetLatitude";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetLatitude();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }

        /// <summary>
        /// This function gets the longitude position.
        /// </summary>
        public double GetLongitude()
        {
            try
            {
                // Reads the full Location and returns its Longitude field; -1 after a failure.
                return Andriver.Location.Longitude;
            }
            catch (Exception e)
            {
                string sAction = "GetLongitude";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetLongitude();
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }


        // ***** Element property and function code ****

        /// <summary>
        /// This function clicks the reference element.
        /// </summary>
        public void Click(string sObj)
        {
            try
            {
                // Clicks at once, unlike Click_Action, which only queues. If the lookup failed,
                // weAnd is null, so Click throws into this handler after setIdentifier's own
                // message box.
                ParseObjectString(sObj);
                weAnd.Click();
            }
            catch (Exception e)
            {
                string sAction = "Click";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Click(sObj);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sends the keys to the reference element.
        /// </summary>
        public void SendKeys(string sObj, string sKeys)
        {
            try
            {
                // ProcessKey converts brace tokens first, so "abc{Enter}" types abc and then
                // Enter. The text is added to what the field already holds unless Clear runs
                // first.
                ParseObjectString(sObj);
                weAnd.SendKeys(ProcessKey(sKeys));
            }
            catch (Exception e)
            {
                string sAction = "SendKeys";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SendKeys(sObj, sKeys);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function clears the reference element. 
        /// </summary>
        public void Clear(string sObj)
        {
            try
            {
                // Clears the found element at once; a failed lookup ends in the handler through a
                // null weAnd.
                ParseObjectString(sObj);
                weAnd.Clear();
            }
            catch (Exception e)
            {
                string sAction = "Clear";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Clear(sObj);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function sumbits the form for this reference element.
        /// </summary>
        public void Submit(string sObj)
        {
            try
            {
                // Submits through the found element at once; a failed lookup leaves weAnd null and
                // ends in the handler.
                ParseObjectString(sObj);
                weAnd.Submit();
            }
            catch (Exception e)
            {
                string sAction = "Submit";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            Submit(sObj);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function allows you to select a value using its text for an element with a dropdown.
        /// </summary>
        public void SelectByText(string sObjstring, string sValue)
        {
            try
            {
                // SelectElement throws UnexpectedTagNameException unless the element is a select.
                // The false argument asks for an exact text match, not a partial one.
                ParseObjectString(sObjstring);
                SelectElement SE1 = new SelectElement(weAnd);
                SE1.SelectByText(sValue, false);
            }
            catch (Exception e)
            {
                string sAction = "SelectByText";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SelectByText(sObjstring, sValue);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function allows you to select a option using its value attribute. 
        /// </summary>
        public void SelectByValue(string sObjstring, string sValue)
        {
            try
            {
                // Matches the option's value attribute exactly; no match throws
                // NoSuchElementException into the handler.
                ParseObjectString(sObjstring);
                SelectElement SE1 = new SelectElement(weAnd);
                SE1.SelectByValue(sValue);
            }
            catch (Exception e)
            {
                string sAction = "SelectByValue";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SelectByValue(sObjstring, sValue);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// This function allows you to select a option using its index.
        /// </summary>
        public void SelectByIndex(string sObjstring, int sValue)
        {
            try
            {
                // sValue is a zero-based option index; an index with no matching option throws
                // into the handler.
                ParseObjectString(sObjstring);
                SelectElement SE1 = new SelectElement(weAnd);
                SE1.SelectByIndex(sValue);
            }
            catch (Exception e)
            {
                string sAction = "SelectByIndex";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            SelectByIndex(sObjstring, sValue);
                            break;
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// This function processes the key string into the Keys class.
        /// </summary>
        public string ProcessKey(string key)
        {
            // Tokens are case-sensitive and are checked one after another in this fixed order, and
            // each Replace swaps every occurrence. No token contains another, because each ends
            // with a closing brace, so "{Left}" does not match inside "{LeftAlt}". Unknown tokens
            // such as "{Foo}", and "{enter}" in lower case, pass through as plain text.
            if (key.Contains("{Control}"))
            {
                key = key.Replace("{Control}", Keys.Control);
            }

            if (key.Contains("{Add}"))
            {
                key = key.Replace("{Add}", Keys.Add);
            }

            if (key.Contains("{Alt}"))
            {
                key = key.Replace("{Alt}", Keys.Alt);
            }

            // "{ArrowDown}" and "{Down}" are separate tokens, each mapped to its own Keys
            // constant; neither can match inside the other.
            if (key.Contains("{ArrowDown}"))
            {
                key = key.Replace("{ArrowDown}", Keys.ArrowDown);
            }

            if (key.Contains("{ArrowLeft}"))
            {
                key = key.Replace("{ArrowLeft}", Keys.ArrowLeft);
            }

            if (key.Contains("{ArrowRight}"))
            {
                key = key.Replace("{ArrowRight}", Keys.ArrowRight);
            }

            if (key.Contains("{ArrowUp}"))
            {
                key = key.Replace("{ArrowUp}", Keys.ArrowUp);
            }

            if (key.Contains("{Backspace}"))
            {
                key = key.Replace("{Backspace}", Keys.Backspace);
            }

            if (key.Contains("{Cancel}"))
            {
                key = key.Replace("{Cancel}", Keys.Cancel);
            }

            if (key.Contains("{Clear}"))
            {
                key = key.Replace("{Clear}", Keys.Clear);
            }

            if (key.Contains("{Command}"))
            {
                key = key.Replace("{Command}", Keys.Command);
            }

            if (key.Contains("{Decimal}"))
            {
                key = key.Replace("{Decimal}", Keys.Decimal);
            }

            if (key.Contains("{Delete}"))
            {
                key = key.Replace("{Delete}", Keys.Delete);
            }

            if (key.Contains("{Divide}"))
            {
                key = key.Replace("{Divide}", Keys.Divide);
            }

            if (key.Contains("{Down}"))
            {
                key = key.Replace("{Down}", Keys.Down);
            }

            if (key.Contains("{End}"))
            {
                key = key.Replace("{End}", Keys.End);
            }

            // "{Enter}" and "{Return}" are separate tokens mapped to two different Keys constants.
            if (key.Contains("{Enter}"))
            {
                key = key.Replace("{Enter}", Keys.Enter);
            }

            if (key.Contains("{Equal}"))
            {
                key = key.Replace("{Equal}", Keys.Equal);
            }

            if (key.Contains("{Escape}"))
            {
                key = key.Replace("{Escape}", Keys.Escape);
            }

            // "{F1}" needs the closing brace right after the 1, so it does not match inside
            // "{F10}", "{F11}" or "{F12}", and those are still intact when their own checks run.
            if (key.Contains("{F1}"))
            {
                key = key.Replace("{F1}", Keys.F1);
            }

            if (key.Contains("{F2}"))
            {
                key = key.Replace("{F2}", Keys.F2);
            }

            if (key.Contains("{F3}"))
            {
                key = key.Replace("{F3}", Keys.F3);
            }

            if (key.Contains("{F4}"))
            {
                key = key.Replace("{F4}", Keys.F4);
            }

            if (key.Contains("{F5}"))
            {
                key = key.Replace("{F5}", Keys.F5);
            }

            if (key.Contains("{F6}"))
            {
                key = key.Replace("{F6}", Keys.F6);
            }

            if (key.Contains("{F7}"))
            {
                key = key.Replace("{F7}", Keys.F7);
            }

            if (key.Contains("{F8}"))
            {
                key = key.Replace("{F8}", Keys.F8);
            }

            if (key.Contains("{F9}"))
            {
                key = key.Replace("{F9}", Keys.F9);
            }

            if (key.Contains("{F10}"))
            {
                key = key.Replace("{F10}", Keys.F10);
            }

            if (key.Contains("{F11}"))
            {
                key = key.Replace("{F11}", Keys.F11);
            }

            if (key.Contains("{F12}"))
            {
                key = key.Replace("{F12}", Keys.F12);
            }

            if (key.Contains("{Help}"))
            {
                key = key.Replace("{Help}", Keys.Help);
            }

            if (key.Contains("{Home}"))
            {
                key = key.Replace("{Home}", Keys.Home);
            }

            if (key.Contains("{Insert}"))
            {
                key = key.Replace("{Insert}", Keys.Insert);
            }

            // "{Left}" and "{LeftAlt}", "{LeftControl}", "{LeftShift}" are distinct because of the
            // closing brace, so replacing "{Left}" first leaves the longer tokens for their own
            // checks.
            if (key.Contains("{Left}"))
            {
                key = key.Replace("{Left}", Keys.Left);
            }

            if (key.Contains("{LeftAlt}"))
            {
                key = key.Replace("{LeftAlt}", Keys.LeftAlt);
            }

            if (key.Contains("{LeftControl}"))
            {
                key = key.Replace("{LeftControl}", Keys.LeftControl);
            }

            if (key.Contains("{LeftShift}"))
            {
                key = key.Replace("{LeftShift}", Keys.LeftShift);
            }

            if (key.Contains("{Meta}"))
            {
                key = key.Replace("{Meta}", Keys.Meta);
            }

            if (key.Contains("{Multiply}"))
            {
                key = key.Replace("{Multiply}", Keys.Multiply);
            }

            // "{Null}" inserts Keys.Null, which WebDriver treats as releasing modifier keys held
            // down earlier in the same text.
            if (key.Contains("{Null}"))
            {
                key = key.Replace("{Null}", Keys.Null);
            }

            if (key.Contains("{NumberPad0}"))
            {
                key = key.Replace("{NumberPad0}", Keys.NumberPad0);
            }

            if (key.Contains("{NumberPad1}"))
            {
                key = key.Replace("{NumberPad1}", Keys.NumberPad1);
            }

            if (key.Contains("{NumberPad2}"))
            {
                key = key.Replace("{NumberPad2}", Keys.NumberPad2);
            }

            if (key.Contains("{NumberPad3}"))
            {
                key = key.Replace("{NumberPad3}", Keys.NumberPad3);
            }

            if (key.Contains("{NumberPad4}"))
            {
                key = key.Replace("{NumberPad4}", Keys.NumberPad4);
            }

            if (key.Contains("{NumberPad5}"))
            {
                key = key.Replace("{NumberPad5}", Keys.NumberPad5);
            }

            if (key.Contains("{NumberPad6}"))
            {
                key = key.Replace("{NumberPad6}", Keys.NumberPad6);
            }

            if (key.Contains("{NumberPad7}"))
            {
                key = key.Replace("{NumberPad7}", Keys.NumberPad7);
            }

            if (key.Contains("{NumberPad8}"))
            {
                key = key.Replace("{NumberPad8}", Keys.NumberPad8);
            }

            if (key.Contains("{NumberPad9}"))
            {
                key = key.Replace("{NumberPad9}", Keys.NumberPad9);
            }

            if (key.Contains("{PageDown}"))
            {
                key = key.Replace("{PageDown}", Keys.PageDown);
            }

            if (key.Contains("{PageUp}"))
            {
                key = key.Replace("{PageUp}", Keys.PageUp);
            }

            if (key.Contains("{Pause}"))
            {
                key = key.Replace("{Pause}", Keys.Pause);
            }

            if (key.Contains("{Return}"))
            {
                key = key.Replace("{Return}", Keys.Return);
            }

            if (key.Contains("{Right}"))
            {
                key = key.Replace("{Right}", Keys.Right);
            }

            if (key.Contains("{Semicolon}"))
            {
                key = key.Replace("{Semicolon}", Keys.Semicolon);
            }

            if (key.Contains("{Separator}"))
            {
                key = key.Replace("{Separator}", Keys.Separator);
            }

            // "{Shift}" and "{LeftShift}" map to different Keys constants even though both are
            // shift keys.
            if (key.Contains("{Shift}"))
            {
                key = key.Replace("{Shift}", Keys.Shift);
            }

            if (key.Contains("{Space}"))
            {
                key = key.Replace("{Space}", Keys.Space);
            }


            if (key.Contains("{Subtract}"))
            {
                key = key.Replace("{Subtract}", Keys.Subtract);
            }

            if (key.Contains("{Tab}"))
            {
                key = key.Replace("{Tab}", Keys.Tab);
            }

            if (key.Contains("{Up}"))
            {
                key = key.Replace("{Up}", Keys.Up);
            }

            // The input comes back unchanged when it holds no token. A null key throws
            // NullReferenceException at the first Contains, inside the caller's try.
            return key;
        }

        /// <summary>
        /// This function returns teh attribute value of the reference mobile element. Only get web element attribute 
        /// applied.
        /// </summary>
        public string GetAttribute(string str, string sAttr)
        {
            try
            {
                // Returns whatever the element reports for sAttr, which may be null when the
                // attribute is missing; null is also the result after a failure.
                ParseObjectString(str);
                return weAnd.GetAttribute(sAttr);
            }
            catch (Exception e)
            {
                string sAction = "GetAttribute";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetAttribute(str, sAttr);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }


        /// <summary>
        /// This function returns teh Css value of the reference mobile element. Only get web element attribute 
        /// applied.
        /// </summary>
        public string GetCssValue(string str, string sAttr)
        {
            try
            {
                // Returns the element's computed value for the CSS property sAttr; null after a
                // failure.
                ParseObjectString(str);
                return weAnd.GetCssValue(sAttr);
            }
            catch (Exception e)
            {
                // Failures are reported under the text "GetCss Value".
                string sAction = "GetCss Value";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetCssValue(str, sAttr);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// This function returns teh tag name of the reference mobile element. Only get web element attribute 
        /// applied.
        /// </summary>
        public string GetTagName(string str)
        {
            try
            {
                // Returns the element's TagName as the driver reports it; on native screens this
                // is the element's class, on web pages the HTML tag.
                ParseObjectString(str);
                return weAnd.TagName;
            }
            catch (Exception e)
            {
                string sAction = "GetTagName";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetTagName(str);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// This function returns teh text of the reference mobile element. Only get web element attribute 
        /// applied.
        /// </summary>
        public string GetText(string str)
        {
            try
            {
                // Returns the element's visible text as the driver reports it; null after a
                // failure.
                ParseObjectString(str);
                return weAnd.Text;
            }
            catch (Exception e)
            {
                string sAction = "GetText";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetText(str);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// This function returns teh size of the reference mobile element. Only get web element attribute 
        /// applied.
        /// </summary>
        public string GetSize(string str, string sDim)
        {
            try
            {
                // sDim is matched without case, so "height" and "Height" both work. Any other
                // value returns null straight from the try, with no error report. For a 300 by 48
                // element, "width" gives "300".
                ParseObjectString(str);
                switch (sDim.ToUpper())
                {
                    case "HEIGHT":
                        return weAnd.Size.Height.ToString();
                    case "WIDTH":
                        return weAnd.Size.Width.ToString();
                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                string sAction = "GetSize";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetSize(str, sDim);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// The horizontal and vertical screen coordinates of the reference mobile element. 
        /// </summary>
        public string GetLocation(string sObjstring, string x, string y)
        {
            try
            {
                // x and y are names of script variables, not numbers, and each is assigned through
                // Script.engine.ExecuteCommand. For x "px", y "py" and an element at (12, 80), the
                // commands are "px=12" and "py=80", and the return value is the Point text
                // "{X=12,Y=80}".
                ParseObjectString(sObjstring);
                int xInt = weAnd.Location.X;
                int yInt = weAnd.Location.Y;
                Script.engine.ExecuteCommand(x + "=" + xInt);
                Script.engine.ExecuteCommand(y + "=" + yInt);
                return weAnd.Location.ToString();
            }
            catch (Exception e)
            {
                string sAction = "GetLocation";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetLocation(sObjstring, x, y);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return null;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return null;
                }
            }
        }

        /// <summary>
        /// This function determines if the reference mobile element is displayed or not.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsDisplayed(string str)
        {
            // No handler here. A failed lookup shows setIdentifier's message, then weAnd.Displayed
            // throws NullReferenceException to the caller.
            ParseObjectString(str);
            return weAnd.Displayed;
        }

        /// <summary>
        /// This function determines if the reference mobile element is enabled or not.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsEnabled(string str)
        {
            // No handler here either; a lookup failure or a driver error goes to the caller after
            // any message from setIdentifier.
            ParseObjectString(str);
            return weAnd.Enabled;
        }


        /// <summary>
        /// This function determines if the reference mobile element has been selected or not.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsSelected(string str)
        {
            // Same unguarded path as IsDisplayed; Selected is read straight from the found
            // element.
            ParseObjectString(str);
            return weAnd.Selected;
        }

        /// <summary>
        /// This function returns teh element count of the reference mobile element. Only get web element attribute 
        /// applied.
        /// </summary>
        public int GetElementCount(string sObjstring)
        {
            try
            {
                // Counts every match of a single-level locator. Zero matches give 0, not -1,
                // because FindElements returns an empty list. -1 follows only an exception, for
                // example when wlAnd is still null because the very first list lookup failed.
                ParseMultiObjectString(sObjstring);
                return wlAnd.Count;
            }
            catch (Exception e)
            {
                string sAction = "GetElementCount";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    Form f1 = new Form();
                    f1.TopMost = true;

                    DialogResult dr = MessageBox.Show(f1, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sAction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sAction, rp.StackTrace());
                            return GetElementCount(sObjstring);
                        case "Ignore":
                            rp.ActionError(sAction, rp.StackTrace());
                            break;
                    }
                    return -1;
                }
                else
                {
                    rp.ActionError(sAction, rp.StackTrace());
                    return -1;
                }
            }
        }


        /// <summary>
        /// This function clicks on the accept button of the alert element. 
        /// </summary>
        public void Accept_Alert()
        {
            // The *_Alert methods have no handler. With no alert open, SwitchTo().Alert() throws
            // NoAlertPresentException straight to the caller.
            Andriver.SwitchTo().Alert().Accept();
        }

        /// <summary>
        /// This function clicks on the dismiss button on an alert element.  It is useful when you want to click on the OK or CANCEL
        /// button on a popup/alert dialog.
        /// </summary>
        public void Dismiss_Alert()
        {
            // Switches to the open alert and dismisses it in one call; with no alert open the
            // exception goes to the caller.
            Andriver.SwitchTo().Alert().Dismiss();
        }

        /// <summary>
        /// This function sends keys to an alert element for websites that use alert element to enter web address such as 
        /// dynamic sites (i.e. Android website).  You don't need to switch to the alert element first.
        /// </summary>
        public void SendKeys_Alert(string str)
        {
            // Switches to the open alert and types str into it; nothing converts brace tokens
            // here, unlike SendKeys.
            Andriver.SwitchTo().Alert().SendKeys(str);
        }


        /// <summary>
        /// This function returns text on an alert element for websites that use alert element to enter web address such as 
        /// dynamic sites (i.e. Android website).  You don't need to switch to the alert element first.
        /// </summary>
        public string GetText_Alert()
        {
            // Switches to the open alert and returns its text; with no alert open the exception
            // reaches the caller.
            return Andriver.SwitchTo().Alert().Text;
        }

        /// <summary>
        /// This function allows you to input creditials to an alert dialog for websites that use alert dialog to enter web address such as 
        /// dynamic sites (i.e. Android website).  You don't need to switch to the alert element first.
        /// </summary>
        public void SetAuthenticationCredentials_Alert(string UserName, string Password)
        {
            // Switches to the open alert and passes both values to SetAuthenticationCredentials in
            // one call; errors are not caught here.
            Andriver.SwitchTo().Alert().SetAuthenticationCredentials(UserName, Password);
        }
    }
}
