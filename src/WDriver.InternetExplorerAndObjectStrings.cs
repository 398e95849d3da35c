using System;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Edge;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.IE;
using System.Text.RegularExpressions;
using Microsoft.ClearScript;
using System.Windows.Forms;
using OpenQA.Selenium.Support.Extensions;
using System.Diagnostics;
using OpenQA.Selenium.Support.UI;

namespace TesterAt
{
    public partial class WDriver
    {


        #region IEDRIVER

        /// <summary>
        /// Creates the IE driver from the options collected by the *_InternetExplorerOptions
        /// setters. Those setters only change ieOptions, so they have to run before this call to
        /// have any effect on the session.
        /// </summary>
        public void InitializeInternetExplorerDriver(string sDriverPath, double iTime)
        {            
            try
            {
                // With no options object, the driver is built with library defaults and iTime is
                // not used.
                if (ieOptions==null)
                {
                    driver = new OpenQA.Selenium.IE.InternetExplorerDriver(sDriverPath);

                }else
                {
                    // iTime is a number of seconds passed as the driver's command timeout. For
                    // example, 60 becomes TimeSpan.FromSeconds(60), one minute. Fractions are
                    // kept, so 1.5 is 1500 ms.
                    driver = new OpenQA.Selenium.IE.InternetExplorerDriver(sDriverPath, ieOptions,TimeSpan.FromSeconds(iTime));
                }
                
            }
            catch (Exception ex)
            {
                // The error-handling pattern below is the same in every method of this region. The
                // failure is always logged through rp.ActionError before any other action. If
                // bShowErrorPopup is false, logging is the only effect and the script carries on.
                string sFunctionName = "InitializeInternetExplorerDriver";               

                if (ExtremeTest.bShowErrorPopup)
                {
                    // The popup is owned by a new TopMost form so it shows above the browser
                    // window and is not hidden behind it.
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    // The DialogResult is compared by its enum name, so these labels must match
                    // the AbortRetryIgnore member names exactly.
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            // Abort stops the running script in the ClearScript engine instead of
                            // returning an error to it.
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            // Retry calls this method again with the same arguments. A failure
                            // that keeps happening will keep showing the popup, one nested call
                            // per retry, until Abort or Ignore is chosen.
                            InitializeInternetExplorerDriver(sDriverPath,  iTime);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            // Ignore hands control to sp.Ignore and leaves driver as it was before
                            // the failed attempt.
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }

            }

        }

        /// <summary>
        /// itime is in seconds. For example, 30 becomes a 30-second attach timeout. If ieOptions is
        /// null, the assignment throws and the failure goes through the popup or log path.
        /// </summary>
        public void BrowserAttachTimeout_InternetExplorerOptions(double itime)
        {
            try
            {
                ieOptions.BrowserAttachTimeout = TimeSpan.FromSeconds(itime);
               
                


            }
            catch (Exception ex)
            {
                string sFunctionName = "BrowserAttachTimeout_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            BrowserAttachTimeout_InternetExplorerOptions(itime);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }
        
        /// <summary>
        /// The string is stored as given. Nothing here splits or checks it.
        /// </summary>
        public void BrowserCommandLineArguments_InternetExplorerOptions(string sCommand)
        {
            try
            {
                ieOptions.BrowserCommandLineArguments=sCommand;

            }
            catch (Exception ex)
            {
                string sFunctionName = "BrowserCommandLineArguments_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            BrowserCommandLineArguments_InternetExplorerOptions(sCommand);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

        

        /// <summary>
        /// Matching ignores case, so "top", "Top" and "TOP" all work. Any other word leaves the
        /// scroll behavior unchanged without an error. A null sCommand throws on ToUpper and is
        /// reported like any other failure.
        /// </summary>
        public void ElementScrollBehavior_InternetExplorerOptions(string sCommand)
        {
            try
            {
                // ToUpper uses the current culture. Only the two ASCII words below are expected.
                switch (sCommand.ToUpper())
                {
                    case "TOP":
                        ieOptions.ElementScrollBehavior = OpenQA.Selenium.IE.InternetExplorerElementScrollBehavior.Top;
                        break;
                    case "BOTTOM":
                        ieOptions.ElementScrollBehavior = OpenQA.Selenium.IE.InternetExplorerElementScrollBehavior.Bottom;
                        break;
                }

            }
            catch (Exception ex)
            {
                string sFunctionName = "ElementScrollBehavior_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            ElementScrollBehavior_InternetExplorerOptions(sCommand);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

        

        /// <summary>
        /// Boolean option setters like this one only store the flag. It is read when the next IE
        /// driver is created.
        /// </summary>
        public void EnableNativeEvents_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.EnableNativeEvents = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "EnableNativeEvents_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            EnableNativeEvents_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

       

        public void EnablePersistentHover_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.EnablePersistentHover = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "EnablePersistentHover_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            EnablePersistentHover_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

       

        public void EnsureCleanSession_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.EnsureCleanSession = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "EnsureCleanSession_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            EnsureCleanSession_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

        

        public void ForceCreateProcessApi_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.ForceCreateProcessApi = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "ForceCreateProcessApi_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            ForceCreateProcessApi_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

        

        public void ForceShellWindowsApi_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.ForceShellWindowsApi = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "ForceShellWindowsApi_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            ForceShellWindowsApi_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }



        
        /// <summary>
        /// The flag is stored in ieOptions and only applies to drivers created after this call.
        /// </summary>
        public void IgnoreZoomLevel_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.IgnoreZoomLevel = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "IgnoreZoomLevel_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            IgnoreZoomLevel_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }



      

        /// <summary>
        /// The URL is stored as given. It is not checked or changed here.
        /// </summary>
        public void InitialBrowserUrl_InternetExplorerOptions(string sURL)
        {
            try
            {
                ieOptions.InitialBrowserUrl=sURL;


            }
            catch (Exception ex)
            {
                // This logged name differs from the method name, so logs for this setter show
                // "IEInitialBrowserUrl".
                string sFunctionName = "IEInitialBrowserUrl";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            InitialBrowserUrl_InternetExplorerOptions(sURL);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

       

        /// <summary>
        /// This writes the same ieOptions property as
        /// IntroduceInstabilityByIgnoringProtectedModeSettings_InternetExplorerOptions. Whichever
        /// of the two runs last decides the value.
        /// </summary>
        public void IntroduceInstability_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.IntroduceInstabilityByIgnoringProtectedModeSettings = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "IntroduceInstability_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            IntroduceInstability_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

      

        /// <summary>
        /// Copies the class-level proxy into the options. The proxy must be set up before this
        /// call, because later changes to the proxy field are not copied again here.
        /// </summary>
        public void SetProxy_InternetExplorerOptions()
        {
            try
            {
                ieOptions.Proxy = proxy;
                


            }
            catch (Exception ex)
            {
                string sFunctionName = "SetProxy_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            SetProxy_InternetExplorerOptions();
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }



       



        public void RequireWindowFocus_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.RequireWindowFocus = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "RequireWindowFocus_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            RequireWindowFocus_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }


        

        /// <summary>
        /// Matching ignores case. Words outside the six listed leave the prompt behavior unchanged
        /// and raise no error. A null sAlert throws and goes to the error path.
        /// </summary>
        public void UnhandledPromptBehavior_InternetExplorerOptions(string sAlert)
        {
            try
            {

                switch (sAlert.ToUpper())
                {
                    case "ACCEPT":

                        ieOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Accept;

                        break;
                    case "DEFAULT":

                        ieOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Default;

                        break;
                    case "DISMISS":

                        ieOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Dismiss;

                        break;

                    case "IGNORE":

                        ieOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.Ignore;

                        break;
                    case "ACCEPTANDNOTIFY":

                        ieOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.AcceptAndNotify;

                        break;

                    case "DISMISSANDNOTIFY":

                        ieOptions.UnhandledPromptBehavior = OpenQA.Selenium.UnhandledPromptBehavior.DismissAndNotify;

                        break;
                }

            }
            catch (Exception ex)
            {
                string sFunctionName = "UnhandledPromptBehavior_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            UnhandledPromptBehavior_InternetExplorerOptions(sAlert);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }



       

        public void UsePerProcessProxy_InternetExplorerOptions(bool bEnable)
        {
            try
            {
                ieOptions.UsePerProcessProxy = bEnable;


            }
            catch (Exception ex)
            {
                string sFunctionName = "UsePerProcessProxy_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            UsePerProcessProxy_InternetExplorerOptions(bEnable);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

        

        /// <summary>
        /// DialogTimeout is in seconds. For example, 5 gives a 5-second wait for the upload dialog.
        /// </summary>
        public void FileUploadDialogTimeout_InternetExplorerOptions(double DialogTimeout)
        {
            try
            {
                ieOptions.FileUploadDialogTimeout = TimeSpan.FromSeconds(DialogTimeout);
                


            }
            catch (Exception ex)
            {
                string sFunctionName = "FileUploadDialogTimeout_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            FileUploadDialogTimeout_InternetExplorerOptions(DialogTimeout);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }

       

        /// <summary>
        /// Same property as IntroduceInstability_InternetExplorerOptions, just under the longer
        /// name.
        /// </summary>
        public void IntroduceInstabilityByIgnoringProtectedModeSettings_InternetExplorerOptions(bool Introduce)
        {
            try
            {
                ieOptions.IntroduceInstabilityByIgnoringProtectedModeSettings = Introduce;
                


            }
            catch (Exception ex)
            {
                string sFunctionName = "IntroduceInstabilityByIgnoringProtectedModeSettings_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            IntroduceInstabilityByIgnoringProtectedModeSettings_InternetExplorerOptions(Introduce);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }



       



        /// <summary>
        /// Matching ignores case. Unknown names leave the current strategy untouched without an
        /// error.
        /// </summary>
        public void PageLoadStrategy_InternetExplorerOptions(string Strategy)
        {
            try
            {
                switch (Strategy.ToUpper())
                {
                    case "DEFAULT":
                        ieOptions.PageLoadStrategy = PageLoadStrategy.Default;
                        break;
                    case "EAGER":
                        ieOptions.PageLoadStrategy = PageLoadStrategy.Eager;
                        break;
                    case "NONE":                        
                        ieOptions.PageLoadStrategy = PageLoadStrategy.None;
                        break;
                    case "NORMAL":
                        ieOptions.PageLoadStrategy = PageLoadStrategy.Normal;
                        break;

                }

            }
            catch (Exception ex)
            {
                string sFunctionName = "PageLoadStrategy_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            PageLoadStrategy_InternetExplorerOptions(Strategy);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }



       

        /// <summary>
        /// The platform name is stored as given, with no check against known platform names.
        /// </summary>
        public void PlatformName_InternetExplorerOptions(string Platform)
        {
            try
            {
                ieOptions.PlatformName = Platform;


            }
            catch (Exception ex)
            {
                string sFunctionName = "PlatformName_InternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (res.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunctionName, rp.StackTrace());

                            PlatformName_InternetExplorerOptions(Platform);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunctionName, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFunctionName, rp.StackTrace());
                }
            }
        }






        #endregion


        

        /// <summary>
        /// The Park methods store a reference to the current driver in one of five slots. This lets
        /// up to five sessions stay open while another one becomes current. The browser itself is
        /// neither copied nor closed.
        /// </summary>
        public void ParkDriver1()
        {
            // Parking into a slot that is already in use overwrites that reference. The earlier
            // driver is not quit here.
            driver1 = driver;
        }

        public void ParkDriver2()
        {
            driver2 = driver;
        }

        public void ParkDriver3()
        {
            driver3 = driver;
        }


        public void ParkDriver4()
        {
            driver4 = driver;
        }


        public void ParkDriver5()
        {
            driver5 = driver;
        }


        /// <summary>
        /// The UnPark methods make a parked session current again. The driver that was current is
        /// not closed. Unparking an empty slot sets driver to null.
        /// </summary>
        public void UnParkDriver1()
        {
            // The slot keeps its reference after unparking, so the same driver can be unparked
            // again later.
            driver = driver1;

        }


        public void UnParkDriver2()
        {
            driver = driver2;

        }


        public void UnParkDriver3()
        {
            driver = driver3;

        }


        public void UnParkDriver4()
        {
            driver = driver4;

        }


        public void UnParkDriver5()
        {
            driver = driver5;

        }



        /// <summary>
        /// Match evaluator for getformattedstring. It replaces the comma in a ",Index" match with
        /// the marker "^^??jas", leaving the word itself. For example, ",Index" becomes
        /// "^^??jasIndex".
        /// </summary>
        private String ReplaceCC(Match m)
        {
            return m.ToString().Replace(",", "^^??jas");
        }

        /// <summary>
        /// Puts the marker in front of every ",Index" in str, in any letter case, and returns the
        /// new string. The input string is not modified.
        /// </summary>
        private String getformattedstring(String str)
        {
            // The group only captures the word Index. The whole match, comma included, is what
            // ReplaceCC receives.
            String r=",(Index)";

            Regex rx = new Regex(r, RegexOptions.IgnoreCase);
            MatchEvaluator meCommaChange = new MatchEvaluator(ReplaceCC);
            return rx.Replace(str, meCommaChange);
        }

        /// <summary>
        /// Turns an object description into identifiers for the element lookup. The expected form
        /// is key::value pairs, with "&gt;==&gt;" between parent and child levels and an optional
        /// Index::n per level.
        /// </summary>
        private void ParseObjectString(string sObjstring)
        {

            // we and ind are reset first so values from an earlier lookup do not leak into this
            // one.
            we = null;

            ind = 0;

            // A string with no "::" is treated as a name in the object repository and replaced by
            // the description stored there.
            if (!sObjstring.Contains("::"))
            {
                sObjstring = oRep.GetObjects(sObjstring);
            }



            // ">==>" separates nesting levels. Level 0 is the outermost object and each later
            // level is searched under the one before it.
            String[] stringSeparators1 = new String[] { ">==>" };

            // For example, "id::a,Index::1>==>name::b" gives the two levels "id::a,Index::1" and
            // "name::b".
            String[] sParentObj = sObjstring.Split(stringSeparators1, StringSplitOptions.None);

            for (int iParent = 0; iParent < sParentObj.Length; iParent++)
            {
                string sParentValue = sParentObj[iParent];

                // Only ",Index::", in any letter case, gets the "^^jj" marker. This lets the index
                // be split into its own segment while other commas stay inside values. For
                // example, "id::a,Index::1" becomes "id::a^^jjIndex::1", which splits into "id::a"
                // and "Index::1".
                sParentValue = Regex.Replace(sParentValue, ",Index::", "^^jjIndex::", RegexOptions.IgnoreCase);


                String[] stResplit = new String[] { "^^jj" };

                String[] sc = sParentValue.Split(stResplit, StringSplitOptions.None);



                

                // This first pass finds the index before any identifier is set. ind starts from 0 at
                // each level, so each level takes its own Index. It stays 0 if there is none.
                ind = 0;
                for (int i = 0; i < sc.Length; i++)
                {
                    String[] stringSeparator_s = new String[] { "::" };
                    // A segment without "::" leaves s with one element, so s[1] throws
                    // IndexOutOfRangeException. A value containing "::" is cut at the second "::".
                    String[] s = sc[i].Split(stringSeparator_s, StringSplitOptions.None);

                    
                    String sKey = s[0];
                    String sValue = s[1];


                    if (sKey.ToUpper().Equals("INDEX"))
                    {
                        // int.Parse throws FormatException for a non-numeric index such as
                        // "Index::x". Nothing in this method catches it.
                        ind = int.Parse (sValue);
                       

                    }
                }



                // This second pass sends every non-index pair on. The outermost level goes to
                // setIdentifier and all deeper levels go to setIdentifierNext.
                for (int i = 0; i < sc.Length; i++)
                {
                    String[] stringSeparator_s = new String[] { "::" };
                    String[] s = sc[i].Split(stringSeparator_s, StringSplitOptions.None);

                    String sKey = s[0];
                    String sValue = s[1];

                    // Index pairs were already taken into ind in the first pass, so here they are
                    // skipped.
                    if (sKey.ToUpper().Equals("INDEX"))
                    {
                        // No Action
                    }
                    else if (iParent == 0)
                    {
                        setIdentifier(sKey, sValue,true);
                    }
                    else
                    {
                        setIdentifierNext(sKey, sValue, true);
                    }
                }


            }

                    
            
        }

        /// <summary>
        /// Simpler form of ParseObjectString. It reads only the first key::value pair. It has no
        /// levels or Index handling and does not reset we. It starts from index 0.
        /// </summary>
        private void ParseObjectStringSup(string sObjstring)
        {
            ind = 0;
            

                    // A string with no "::" is looked up in the object repository by name, as in
                    // ParseObjectString.
                    if (!sObjstring.Contains("::"))
                    {
                        sObjstring = oRep.GetObjects(sObjstring);
                    }

            String[] stringSeparator_s = new String[] { "::" };

                    // Text after a second "::" is dropped. For example, "id::a::b" gives the key
                    // "id" and the value "a". A description with no "::" even after the lookup
                    // makes s[1] throw.
                    String[] s = sObjstring.Split(stringSeparator_s, StringSplitOptions.None);

                           String sKey = s[0];
                           String sValue = s[1];

                       setIdentifier(sKey, sValue, true);
            
        }

    }
}
