using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.IE;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.Extensions;
using Microsoft.ClearScript;
using OpenQA.Selenium.Appium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Support.UI;
using OpenQA.Selenium.Appium.iOS;
using System.Windows.Forms;
using System.Diagnostics;



namespace TesterAt
{
    public partial class WDriver
    {

      //EXported properties Chrome Options class
      public void SetBinaryLocation_ChromeOptions(string sArg)
      {
            // Every exported method in this class follows the same pattern. It tries a single
            // Selenium call and, on any exception, either prompts the user or logs the error,
            // depending on ExtremeTest.bShowErrorPopup. Exceptions never leave these methods, so a
            // script cannot catch them itself.
            try
            {
                // chOptions must already exist. If it is null, this throws NullReferenceException,
                // which is then handled like any other failure.
                chOptions.BinaryLocation = sArg;

            }
            catch (Exception ex)
            {

                string sFunction = "SetBinaryLocation_ChromeOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    // A new TopMost form is passed as the owner so the prompt appears in front of
                    // the browser windows that the scripts open. The dialog result is turned into
                    // a string and matched by name below. Renaming a case label would stop that
                    // button from doing anything. Closing the dialog any other way does the same,
                    // because no default case exists.
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Abort logs the error first and then interrupts the running script
                            // engine. The log entry is written before the interruption, so it is
                            // kept even though the script stops.
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Retry calls the same method again from inside this catch block, so
                            // each retry adds one level to the call stack. If the retry fails
                            // again, a new prompt opens on top of the nested call. Every Retry
                            // also logs an error, so three failed attempts followed by a success
                            // still leave three errors in the report.
                            SetBinaryLocation_ChromeOptions(sArg);
                            break;
                        case "Ignore":
                            rp.ActionError(sFunction, rp.StackTrace());
                            // Ignore logs the error and then hands control to sp.Ignore. The
                            // option being set keeps its previous value, because the assignment in
                            // the try block never completed.
                            sp.Ignore();
                            break;
                    }
                }
                else
                {
                    // With the popup turned off, the failure is only logged and the method returns
                    // normally. The script then continues as if the setting had been applied, so
                    // later steps run with the old value.
                    rp.ActionError(sFunction, rp.StackTrace());
                }
            }
      }
      public void SetDebuggerAddress_ChromeOptions(string sArg)
      {
            try
            {
                // The debugger address is passed through unchanged. Its format is checked by the
                // library or by Chrome, not here.
                chOptions.DebuggerAddress = sArg;

            }
            catch (Exception ex)
            {

                string sFunction = "SetDebuggerAddress_ChromeOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetDebuggerAddress_ChromeOptions(sArg);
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
      public void LeaveBrowserRunning_ChromeOptions(bool bstate)
      {
            try
            {
                // When this is true, the browser may stay open after the driver ends, so later
                // runs can find an extra browser instance still running.
                chOptions.LeaveBrowserRunning = bstate;

            }
            catch (Exception ex)
            {
                string sFunction = "LeaveBrowserRunning_ChromeOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            LeaveBrowserRunning_ChromeOptions(bstate);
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
      public void MinidumpPath_ChromeOptions(string sArg)
      {
            try
            {
                // The minidump path is stored as given. Any check on it happens in the library or
                // in Chrome, not here.
                chOptions.MinidumpPath = sArg;

            }
            catch (Exception ex)
            {

                string sFunction = "MinidumpPath_ChromeOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            MinidumpPath_ChromeOptions(sArg);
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
      public void SetProxy_ChromeOptions()
      {
            try
            {
                // This assigns the shared proxy object, so InitializeProxy and the proxy setters
                // should run before this call. If proxy is still null, null is assigned here
                // rather than an error being raised.
                chOptions.Proxy = proxy;
            }
            catch (Exception ex)
            {

                string sFunction = "SetProxy_ChromeOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetProxy_ChromeOptions();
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
      //Exported Firefox Options class  
      public void InitializeFireFoxOptions()
      {
            try
            {
                // Creating the options replaces any earlier ffOptions, so arguments, capabilities
                // and the proxy added before this call are lost. Call this first, then configure
                // the options, then start the driver.
                ffOptions = new FirefoxOptions();

            }
            catch (Exception ex)
            {

                string sFunction = "InitializeFireFoxOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeFireFoxOptions();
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
      public void InitializeFireFoxDriver(string Binary)
      {
            try
            {
                // ffOptions, with the profile when one was made, is read at the moment the driver
                // is created. Changes made to the options after this line do not affect the
                // browser that is already running. The new driver replaces the field without
                // quitting any earlier driver.
                if (prof != null) ffOptions.Profile = prof;
                driver = new FirefoxDriver(Binary, ffOptions);


            }
            catch (Exception ex)
            {

                string sFunction = "InitializeFireFoxDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeFireFoxDriver(Binary);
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
      /// iTime is the command timeout in seconds and may be fractional. For example, 1.5 becomes a
      /// TimeSpan of 1500 ms.
      /// </summary>
      public void InitializeFireFoxDriver(string Binary, double iTime)
      { 
           try
           {
                // TimeSpan.FromSeconds throws for NaN and for values beyond the TimeSpan range.
                // That error surfaces through the same prompt as a driver start failure.
                if (prof != null) ffOptions.Profile = prof;
                driver = new FirefoxDriver(Binary, ffOptions, TimeSpan.FromSeconds(iTime));

            }
           catch (Exception ex)
           {

                string sFunction = "InitializeFireFoxDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeFireFoxDriver(Binary,iTime);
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
        /// This overload takes neither a binary nor a timeout, so the driver relies only on
        /// ffOptions and the library defaults for locating the browser.
        /// </summary>
        public void InitializeFireFoxDriver()
      {
            try
            {
                // If InitializeFireFoxOptions was never called, ffOptions is passed as it stands.
                // Any failure that results goes through the prompt below.
                if (prof != null) ffOptions.Profile = prof;
                driver = new FirefoxDriver(ffOptions);

            }
            catch (Exception ex)
            {

                string sFunction = "InitializeFireFoxDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeFireFoxDriver();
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
      public void AddAdditionalCapability_FireFoxOptions(string sCap, string sVal)
      {
            try
            {
             // Capabilities are stored as strings here, so a script cannot pass a number or a
             // boolean value through this method.
             ffOptions.AddAdditionalCapability(sCap, sVal);

            }
            catch (Exception ex)
            {

                string sFunction = "AddAdditionalCapability_FireFoxOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            AddAdditionalCapability_FireFoxOptions(sCap, sVal);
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
      public void AddArgument_FireFoxOptions(string Argument)
      {
            try
            {
                // Arguments are appended one at a time. Calling this twice with the same text adds
                // it twice.
                ffOptions.AddArgument(Argument);

            }
            catch (Exception ex)
            {

                string sFunction = "AddArgument_FireFoxOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            AddArgument_FireFoxOptions(Argument);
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
      public void AcceptInsecureCertificates_FireFoxOptions(bool Argument)
      {
            try
            {
                // This is a plain boolean assignment on ffOptions. The only error expected here is
                // from ffOptions being null.
                ffOptions.AcceptInsecureCertificates = Argument;

            }
            catch (Exception ex)
            {

                string sFunction = "AcceptInsecureCertificates_FireFoxOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            AcceptInsecureCertificates_FireFoxOptions(Argument);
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
      public void SetProxy_FireFoxOptions()
      {
            try
            {
                // This has the same dependency on the shared proxy object as
                // SetProxy_ChromeOptions. Proxy setters called after this line change the same
                // object, so the order in which they run relative to this assignment matters.
                ffOptions.Proxy = proxy;
            }
            catch (Exception ex)
            {

                string sFunction = "SetProxy_FireFoxOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetProxy_FireFoxOptions();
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
      //Export Proxy class
      public void InitializeProxy()
      {
            try
            {
                // A new Proxy discards every value set earlier through the setters below. Call
                // this before SetHTTP_Proxy, SetKind_Proxy and the others.
                proxy = new Proxy();

            }
            catch (Exception ex)
            {
                string sFunction = "InitializeProxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeProxy();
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
      public void SetHTTP_Proxy(string sproxy)
      {
            try
            {
                // Every proxy setter below needs InitializeProxy to have been called first.
                // Otherwise proxy is null and the assignment throws.
                proxy.HttpProxy = sproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetHTTP_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetHTTP_Proxy(sproxy);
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
      public void SetFTP_Proxy(string sproxy)
      {
            try
            {
                // The FTP, SSL and HTTP values are independent fields on the same proxy object.
                // Setting one does not clear the others.
                proxy.FtpProxy = sproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetFTP_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetFTP_Proxy(sproxy);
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
      public void SetSSL_Proxy(string sproxy)
      {
            try
            {
                proxy.SslProxy = sproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetSSL_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetSSL_Proxy(sproxy);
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
      public void SetAutoConfigUrl_Proxy(string sproxy)
      {
            try
            {
                // The proxy library may change Kind when this value is set. Calling SetKind_Proxy
                // afterwards lets a script choose the final kind.
                proxy.ProxyAutoConfigUrl = sproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetAutoConfigUrl_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetAutoConfigUrl_Proxy(sproxy);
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
      public void SetSocksPassword_Proxy(string sproxy)
      {
            try
            {
                // The password text becomes part of the proxy settings that are handed to the
                // browser options.
                proxy.SocksPassword = sproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetSocksPassword_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetSocksPassword_Proxy(sproxy);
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
      public void SetSocksUserName_Proxy(string sproxy)
      {
            try
            {
                // The user name and password are set separately. Each one keeps its previous value
                // until its own setter is called.
                proxy.SocksUserName = sproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetSocksUserName_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetSocksUserName_Proxy(sproxy);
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
      public void SetAutoDetect_Proxy(bool bproxy)
      {
            try
            {
                // Setting auto-detect through this method and setting Kind through SetKind_Proxy
                // both act on the same proxy object. Whichever runs last decides the final state.
                proxy.IsAutoDetect = bproxy;

            }
            catch (Exception ex)
            {

                string sFunction = "SetAutoDetect_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetAutoDetect_Proxy(bproxy);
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
      public void SetKind_Proxy(string sproxy)
      {
            try
            {
                // Matching is done on the upper-cased text, so a script may pass any letter case,
                // such as "manual" or "Manual". A value that matches none of the six cases falls
                // through without an exception. The prompt never appears for it, and proxy.Kind
                // keeps whatever it held before. A null argument throws at ToUpper and goes to the
                // error handling below.
                switch( sproxy.ToUpper())
           {
              case "AUTODETECT":
                  proxy.Kind = ProxyKind.AutoDetect;
                  break;              
              case "DIRECT":
                  proxy.Kind = ProxyKind.Direct;
                  break;
              case "MANUAL":
                  proxy.Kind = ProxyKind.Manual;
                  break;
              case "PROXYAUTOCONFIGURE":
                  proxy.Kind = ProxyKind.ProxyAutoConfigure;
                  break;
              case "SYSTEM":
                  proxy.Kind = ProxyKind.System;
                  break;
              case "UNSPECIFIED":
                  proxy.Kind = ProxyKind.Unspecified;
                  break;
           }
            }
            catch (Exception ex)
            {

                string sFunction = "SetKind_Proxy";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            SetKind_Proxy(sproxy);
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
      //Export Internet Explorer
      public void InitializeInternetExplorerOptions()
      {
            try
            {
                // Creating the options here resets any earlier IE settings. After this call, both
                // InitializeInternetExplorerDriver overloads take the branch that uses these
                // options.
                ieOptions = new InternetExplorerOptions();

            }
            catch (Exception ex)
            {

                string sFunction = "InitializeInternetExplorerOptions";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeInternetExplorerOptions();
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
      public void InitializeInternetExplorerDriver()
      {
            try
            {
                // When InternetExplorerOptions was never initialized, the driver starts with the
                // library defaults instead of with null options.
                if (ieOptions == null)
                {
                    driver = new InternetExplorerDriver();
                }
                else
                {
                    // Options set earlier by the script apply only if they exist before this call.
                    // The new driver replaces the field without quitting any earlier driver.
                    driver = new InternetExplorerDriver(ieOptions);
                }
            }
            catch (Exception ex)
            {

                string sFunction = "InitializeInternetExplorerDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeInternetExplorerDriver();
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
      /// sDriverPath is the folder that holds the IE driver server, and it is passed unchanged. A
      /// wrong path throws and is handled by the prompt below.
      /// </summary>
      public void InitializeInternetExplorerDriver(string sDriverPath)
      {
            try
            {
                // This takes the same null branch as the parameterless overload, so a script can
                // start IE from a custom driver folder without creating options first.
                if (ieOptions == null)
                {
                    driver = new InternetExplorerDriver(sDriverPath);
                }
                else
                {
                    driver = new InternetExplorerDriver(sDriverPath, ieOptions);
                }
            }
            catch (Exception ex)
            {

                string sFunction = "InitializeInternetExplorerDriver";

                if (ExtremeTest.bShowErrorPopup == true)
                {
                    DialogResult res = MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    string result = res.ToString();

                    switch (result)
                    {
                        case "Abort":
                            rp.ActionError(sFunction, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFunction, rp.StackTrace());
                            InitializeInternetExplorerDriver(sDriverPath);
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
