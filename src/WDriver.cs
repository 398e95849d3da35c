/*
 * Configures and starts Selenium browser sessions: a local Edge driver built from eOptions, or a
 * remote driver built from drOptions. Both option objects are shared state. One call creates the
 * options object, setter methods adjust it, and an Initialize method then reads it into the static
 * driver field, so the order is create, set, initialize. Every method catches its own exceptions
 * and sends them through the same handler. The handler logs through rp.ActionError and, when
 * ExtremeTest.bShowErrorPopup is true, lets the user abort by interrupting Script.engine, retry
 * the same call with the same arguments, or ignore through sp.Ignore. No exception leaves these
 * methods, so callers learn of a failure only from the log or the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Support.UI;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.IE;
using OpenQA.Selenium.Support.PageObjects;
using OpenQA.Selenium.Support.Extensions;
using System.Windows.Forms;
using OpenQA.Selenium.Remote;
using Microsoft.ClearScript;
using System.Drawing.Imaging;
using OpenQA.Selenium.Internal;
using System.Diagnostics;
using OpenQA.Selenium.Support.Events;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using OpenQA.Selenium.Appium;



namespace TesterAt
{
    public partial class WDriver
    {
        public static FirefoxProfile prof;
        /// <summary>
        /// The single session reference that every Initialize method here assigns. It is static, so
        /// all WDriver instances share it, and each later Initialize call overwrites the reference
        /// held by the previous one.
        /// </summary>
        public static IWebDriver driver;
        private static IWebDriver driver1;
        private static IWebDriver driver2;
        private static IWebDriver driver3;
        private static IWebDriver driver4;
        private static IWebDriver driver5;
        private static IWebDriver driverReset;
        private static IWebElement we;

        private static IWebElement we2;

        private static IList<IWebElement> wlInter1;
        private static IList<IWebElement> wlInter2;
        private static IList<IWebElement> wl;
        private static IList<IWebElement> wl2;
        public static Actions ac;
        public static IAlert alert;

        /// <summary>
        /// Puts a fresh EdgeOptions object in eOptions, so settings made earlier through the
        /// *_EdgeOptions setters no longer apply. Call it before those setters, because they
        /// dereference eOptions and would throw while it is unset. Then call an
        /// InitializeEdgeDriver overload, which reads the finished object.
        /// </summary>
        public void InitializeEdgeOptions()
        {
            try
            {
                eOptions = new OpenQA.Selenium.Edge.EdgeOptions();
            }
            catch (Exception e)
            {
                // The action label is what rp.ActionError records, so the log entry names the step
                // that failed rather than the exception type.
                string action = "InitializeEdgeOptions";
                // When the popup flag is set, the user decides how to continue. Otherwise only the
                // else branch runs: it writes the log entry and the method returns normally.
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    // A new TopMost Form is the dialog's owner, so the prompt appears above other
                    // windows. The text is the exception message, a CRLF, then rp.StackTrace().
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    // DialogResult.ToString() gives the enum member name, so the three string
                    // cases line up with the three buttons that AbortRetryIgnore offers.
                    switch (result.ToString())
                    {
                        case "Abort":
                            // Every branch logs before acting, so the failure is recorded even
                            // when the script is interrupted right after.
                            rp.ActionError(action, rp.StackTrace());
                            // Abort calls Interrupt on Script.engine after logging. This method
                            // itself then just returns.
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            // Retry logs this failed attempt and then re-enters the method
                            // recursively. A new failure opens a new dialog, so each repeated
                            // Retry adds one log entry and one stack frame until the call succeeds
                            // or another button is chosen.
                            rp.ActionError(action, rp.StackTrace());
                            InitializeEdgeOptions();
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            // Ignore logs and hands control to sp.Ignore(). When the method
                            // returns, eOptions may still be unset, and the setters that follow
                            // will fail in turn.
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    // Without the popup, the failure is only logged and the caller continues as if
                    // the call had succeeded.
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Starts a local Edge session and stores it in driver. If InitializeEdgeOptions has not
        /// run, eOptions is null, and the no-argument constructor is chosen instead of passing null
        /// options.
        /// </summary>
        public void InitializeEdgeDriver()
        {
            try
            {
                if (eOptions == null)
                {
                    // With no arguments, Selenium's default service settings decide where the Edge
                    // driver executable comes from.
                    driver = new OpenQA.Selenium.Edge.EdgeDriver();
                }
                else
                {
                    driver = new OpenQA.Selenium.Edge.EdgeDriver(eOptions);
                }
            }
            catch (Exception e)
            {
                // All three InitializeEdgeDriver overloads log under this same label, so the log
                // entry does not tell which overload failed.
                string action = "InitializeEdgeDriver";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry calls the parameterless overload again, which re-checks
                            // eOptions before constructing the driver.
                            InitializeEdgeDriver();
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but sDriverPath tells Selenium where to find the
        /// Edge driver executable. The null check picks between the path-only and path-plus-options
        /// constructors.
        /// </summary>
        public void InitializeEdgeDriver(string sDriverPath)
        {
            try
            {
                if (eOptions == null)
                {
                    driver = new OpenQA.Selenium.Edge.EdgeDriver(sDriverPath);
                }
                else
                {
                    // A non-null eOptions is used as it stands when the driver is created, so
                    // setters called after this line do not affect the running session.
                    driver = new OpenQA.Selenium.Edge.EdgeDriver(sDriverPath, eOptions);
                }
            }
            catch (Exception e)
            {
                string action = "InitializeEdgeDriver";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry passes the same sDriverPath, so a wrong path fails again until
                            // the user picks Abort or Ignore.
                            InitializeEdgeDriver(sDriverPath);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Adds a command timeout in seconds. For example, iTime 90 becomes a TimeSpan of 1 minute
        /// 30 seconds for each command sent to the driver. Unlike the other overloads, this one
        /// always passes eOptions without a null check, so InitializeEdgeOptions is expected to run
        /// first.
        /// </summary>
        public void InitializeEdgeDriver(string sDriverPath, double iTime)
        {
            try
            {
                // TimeSpan.FromSeconds accepts fractions, so 2.5 gives 2500 ms. A NaN iTime throws
                // ArgumentException and a value too large for TimeSpan throws OverflowException,
                // and both are caught below.
                driver = new OpenQA.Selenium.Edge.EdgeDriver(sDriverPath, eOptions, TimeSpan.FromSeconds(iTime));
            }
            catch (Exception e)
            {
                string action = "InitializeEdgeDriver";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry keeps both arguments, including the timeout, unchanged.
                            InitializeEdgeDriver(sDriverPath, iTime);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Adds a raw capability name and value to eOptions. The value is always a string, so
        /// numbers or flags reach the driver as text. It dereferences eOptions, so it needs
        /// InitializeEdgeOptions first.
        /// </summary>
        public void AddAdditionalCapability_EdgeOptions(string Obj1, string obj2)
        {
            try
            {
                eOptions.AddAdditionalCapability(Obj1, obj2);
            }
            catch (Exception e)
            {
                string action = "AddAdditionalCapability_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry re-adds the same pair with the same name and value.
                            AddAdditionalCapability_EdgeOptions(Obj1, obj2);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Sets whether the Edge session accepts certificates that fail validation. If eOptions has
        /// not been created, the assignment throws NullReferenceException, which goes to the
        /// handler like any other failure.
        /// </summary>
        public void AcceptInsecureCertificates_EdgeOptions(bool Accept)
        {
            try
            {
                eOptions.AcceptInsecureCertificates = Accept;
            }
            catch (Exception e)
            {
                string action = "AcceptInsecureCertificates_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry reapplies the same boolean.
                            AcceptInsecureCertificates_EdgeOptions(Accept);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Copies the requested browser version text into eOptions unchanged. Nothing here checks
        /// its format; only the driver, when started, can reject it.
        /// </summary>
        public void BrowserVersion_EdgeOptions(string Version)
        {
            try
            {
                eOptions.BrowserVersion = Version;
            }
            catch (Exception e)
            {
                string action = "BrowserVersion_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            BrowserVersion_EdgeOptions(Version);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Maps a case-insensitive name to a PageLoadStrategy. For example, "eager" upper-cases to
        /// EAGER and selects Eager. A name outside the four cases matches nothing, so the previous
        /// strategy stays in place and no error is raised.
        /// </summary>
        public void PageLoadStrategy_EdgeOptions(string Strategy)
        {
            try
            {
                // A null Strategy throws on ToUpper, so the handler runs before any case is tried.
                switch (Strategy.ToUpper())
                {
                    case "DEFAULT":
                        eOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.Default;

                        break;
                    case "EAGER":
                        eOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.Eager;
                        break;
                    case "NONE":
                        eOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.None;
                        break;
                    case "NORMAL":
                        eOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.Normal;
                        break;
                }
            }
            catch (Exception e)
            {
                string action = "PageLoadStrategy_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry passes the same name, so an input that threw once throws
                            // again.
                            PageLoadStrategy_EdgeOptions(Strategy);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Passes the platform string straight into eOptions with no validation or case change.
        /// </summary>
        public void PlatformName_EdgeOptions(string Platform)
        {
            try
            {
                eOptions.PlatformName = Platform;
            }
            catch (Exception e)
            {
                string action = "PlatformName_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            PlatformName_EdgeOptions(Platform);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Takes no argument. It copies the class's proxy field into eOptions, so that field must
        /// hold the wanted settings before this call. Assigning a different object to proxy
        /// afterwards does not change eOptions.Proxy unless this method runs again.
        /// </summary>
        public void SetProxy_EdgeOptions()
        {
            try
            {
                // The assignment stores whatever proxy holds at this moment, including null.
                eOptions.Proxy = proxy;
            }
            catch (Exception e)
            {
                string action = "SetProxy_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            SetProxy_EdgeOptions();
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Sets the page Edge opens at launch. Like the other option setters, it only matters if it
        /// runs before an InitializeEdgeDriver overload reads eOptions.
        /// </summary>
        public void StartPage_EdgeOptions(string StartPage)
        {
            try
            {
                eOptions.StartPage = StartPage;
            }
            catch (Exception e)
            {
                string action = "StartPage_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            StartPage_EdgeOptions(StartPage);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Turns a case-insensitive name into an UnhandledPromptBehavior for eOptions, from six
        /// recognized names. For example, "AcceptAndNotify" upper-cases to ACCEPTANDNOTIFY and
        /// selects AcceptAndNotify. Unrecognized text changes nothing and raises no error, so a
        /// misspelling leaves the earlier behavior in force.
        /// </summary>
        public void UnhandledPromptBehavior_EdgeOptions(string Alert)
        {
            try
            {
                // Because the input is upper-cased before matching, "dismiss", "Dismiss" and
                // "DISMISS" all select the same case.
                switch (Alert.ToUpper())
                {
                    case "ACCEPT":
                        eOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Accept;
                        break;
                    case "DEFAULT":
                        eOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Default;
                        break;
                    case "DISMISS":
                        eOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Dismiss;
                        break;
                    case "IGNORE":
                        eOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Ignore;
                        break;
                    case "ACCEPTANDNOTIFY":
                        eOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.AcceptAndNotify;
                        break;
                    case "DISMISSANDNOTIFY":
                        eOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.DismissAndNotify;
                        break;
                }
            }
            catch (Exception e)
            {
                string action = "UnhandledPromptBehavior_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            UnhandledPromptBehavior_EdgeOptions(Alert);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Turns InPrivate mode on or off in eOptions for the next Edge launch. As with the other
        /// setters, an unset eOptions throws into the handler.
        /// </summary>
        public void UseInPrivateBrowsing_EdgeOptions(bool PrivateBrowsing)
        {
            try
            {
                eOptions.UseInPrivateBrowsing = PrivateBrowsing;
            }
            catch (Exception e)
            {
                string action = "UseInPrivateBrowsing_EdgeOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            UseInPrivateBrowsing_EdgeOptions(PrivateBrowsing);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Clears drOptions so no remote browser choice remains. Every *_RemoteOptions property
        /// setter then throws until UseChrome_RemoteOptions, UseFirefox_RemoteOptions or
        /// UseInternetExplorer_RemoteOptions creates a new options object.
        /// </summary>
        public void ResetRemoteOptions()
        {
            drOptions = null;
        }
        /// <summary>
        /// Opens a remote WebDriver session at uriString using whatever drOptions currently holds.
        /// The expected order is a Use*_RemoteOptions call, then any property setters, then this
        /// method.
        /// </summary>
        public void InitializeRemoteDriver(string uriString)
        {
            try
            {
                // new Uri(uriString) needs an absolute address. A relative string such as "wd/hub"
                // throws UriFormatException, which reaches the same handler as a failed
                // connection.
                driver = new RemoteWebDriver(new Uri(uriString), drOptions);
            }
            catch (Exception e)
            {
                string action = "InitializeRemoteDriver";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry reuses the same address and the current drOptions, so a server
                            // that has become reachable since the first attempt can be connected
                            // on the second.
                            InitializeRemoteDriver(uriString);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Uses the same four-name, case-insensitive mapping as PageLoadStrategy_EdgeOptions, but
        /// applies it to drOptions. drOptions holds Chrome, Firefox or Internet Explorer options
        /// depending on the last Use*_RemoteOptions call.
        /// </summary>
        public void PageLoadStrategy_RemoteOptions(string Strategy)
        {
            try
            {
                // An unmatched name leaves drOptions unchanged, and a null name throws here and
                // goes to the handler.
                switch (Strategy.ToUpper())
                {
                    case "DEFAULT":
                        drOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.Default;

                        break;
                    case "EAGER":
                        drOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.Eager;
                        break;
                    case "NONE":
                        drOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.None;
                        break;
                    case "NORMAL":
                        drOptions.PageLoadStrategy = OpenQA.Selenium.PageLoadStrategy.Normal;
                        break;
                }
            }
            catch (Exception e)
            {
                string action = "PageLoadStrategy_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            PageLoadStrategy_RemoteOptions(Strategy);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Copies the platform string into drOptions, whichever browser's options object that
        /// currently is.
        /// </summary>
        public void PlatformName_RemoteOptions(string Platform)
        {
            try
            {
                drOptions.PlatformName = Platform;
            }
            catch (Exception e)
            {
                string action = "PlatformName_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            PlatformName_RemoteOptions(Platform);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Sets certificate acceptance on drOptions. After ResetRemoteOptions, or before any Use*
        /// call, drOptions is null and this throws into the handler.
        /// </summary>
        public void AcceptInsecureCertificates_RemoteOptions(bool Accept)
        {
            try
            {
                drOptions.AcceptInsecureCertificates = Accept;
            }
            catch (Exception e)
            {
                string action = "AcceptInsecureCertificates_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            AcceptInsecureCertificates_RemoteOptions(Accept);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Stores the remote browser version as given. A later Use*_RemoteOptions call replaces the
        /// object and drops this value.
        /// </summary>
        public void BrowserVersion_RemoteOptions(string BrowserVersion)
        {
            try
            {
                drOptions.BrowserVersion = BrowserVersion;
            }
            catch (Exception e)
            {
                string action = "BrowserVersion_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            BrowserVersion_RemoteOptions(BrowserVersion);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
        /// <summary>
        /// Adds a string capability to the current drOptions object. Switching browser afterwards
        /// with a Use* call replaces that object, so the capability has to be added again after the
        /// switch.
        /// </summary>
        public void AddAdditionalCapability_RemoteOptions(string Capability, string Value)
        {
            try
            {
                drOptions.AddAdditionalCapability(Capability, Value);
            }
            catch (Exception e)
            {
                string action = "AddAdditionalCapability_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry adds the same capability pair again.
                            AddAdditionalCapability_RemoteOptions(Capability, Value);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Replaces drOptions with new ChromeOptions, discarding any remote settings made before.
        /// Call it before the property setters, not after.
        /// </summary>
        public void UseChrome_RemoteOptions()
        {
            try
            {
                drOptions = new OpenQA.Selenium.Chrome.ChromeOptions();
            }
            catch (Exception e)
            {
                string action = "UseChrome_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            UseChrome_RemoteOptions();
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Replaces drOptions with new FirefoxOptions. As with the Chrome variant, earlier property
        /// settings on drOptions are lost, and whichever Use* method runs last decides the remote
        /// browser.
        /// </summary>
        public void UseFirefox_RemoteOptions()
        {
            try
            {
                drOptions = new OpenQA.Selenium.Firefox.FirefoxOptions();
            }
            catch (Exception e)
            {
                string action = "UseFirefox_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            UseFirefox_RemoteOptions();
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Replaces drOptions with new InternetExplorerOptions for the next InitializeRemoteDriver
        /// call. Any earlier drOptions settings are discarded, so apply the property setters after
        /// this call.
        /// </summary>
        public void UseInternetExplorer_RemoteOptions()
        {
            try
            {
                drOptions = new OpenQA.Selenium.IE.InternetExplorerOptions();
            }
            catch (Exception e)
            {
                string action = "UseInternetExplorer_RemoteOptions";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form() { TopMost = true }, e.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // Retry constructs a new InternetExplorerOptions object again and
                            // assigns it to drOptions.
                            UseInternetExplorer_RemoteOptions();
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    rp.ActionError(action, rp.StackTrace());
                }
            }
        }
    }
}
