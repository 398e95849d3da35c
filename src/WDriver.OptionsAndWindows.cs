using System;
using System.Windows.Forms;

using System.Linq;
using TesterAt;



using System.Diagnostics;
using OpenQA.Selenium; 
using OpenQA.Selenium.Support;
using OpenQA.Selenium.Support.UI;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Chrome; 
using OpenQA.Selenium.Edge; 
using OpenQA.Selenium.Support.Extensions; 
using OpenQA.Selenium.Remote;

using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Interactions.Internal;
using OpenQA.Selenium.Support.Events;
using OpenQA.Selenium.Internal; 
 

using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
using OpenQA.Selenium.Appium.Android;
using System.Security.Policy;
using Microsoft.ClearScript;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;


namespace TesterAt
{
    public partial class WDriver
    { 
        OpenQA.Selenium.Firefox.FirefoxOptions ffOptions = new OpenQA.Selenium.Firefox.FirefoxOptions();
        
        Support sp = new Support();
        Report rp = new Report(); 
        OR oRep = new OR();
        ExtremeTest pc = new ExtremeTest(); 
        Native oNative = new Native();
        public static OpenQA.Selenium.Edge.EdgeOptions eOptions = new OpenQA.Selenium.Edge.EdgeOptions();
        public static DriverOptions drOptions = new OpenQA.Selenium.Chrome.ChromeOptions();
        public static ChromeOptions chOptions = new OpenQA.Selenium.Chrome.ChromeOptions();
        public static OpenQA.Selenium.Proxy proxy = new OpenQA.Selenium.Proxy();
        public static OpenQA.Selenium.IE.InternetExplorerOptions ieOptions = new OpenQA.Selenium.IE.InternetExplorerOptions();
      
        
        static OpenQA.Selenium.Firefox.FirefoxBinary binary = null;
        static FirefoxProfile profile = null;
        static int ind = 0;
        static int ind2 = 0;
        /// <summary>
        /// Returns the number of open window handles held by the driver, or -1 when reading them
        /// throws.
        /// </summary>
        public int GetWindowCount()
        {
            try
            {
                var windows = driver.WindowHandles;
                return windows.Count();
            }
            catch (Exception ex)
            {
                string name = "GetWindowCount";
                // With the popup turned off, the error is logged and -1 is returned at once, so
                // callers must treat -1 as "count unknown", not as a window count.
                if (ExtremeTest.bShowErrorPopup)
                {
                    var f = new Form { TopMost = true };
                    DialogResult result = MessageBox.Show(f, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    // The dialog result is matched by its enum name, so each case string has to
                    // spell Abort, Retry or Ignore exactly, or that choice drops through to the
                    // default path.
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(name, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(name, rp.StackTrace());
                            // Retry calls the method again, so each failed attempt adds a stack
                            // frame, a new dialog and one more logged action error. A retry that
                            // succeeds returns the real count.
                            return GetWindowCount();
                        case "Ignore":
                            rp.ActionError(name, rp.StackTrace());
                            break;
                    }

                    // Abort and Ignore both land here. Abort interrupts the script engine but
                    // still returns -1 to the caller.
                    return -1;
                }
                else
                {
                    rp.ActionError(name, rp.StackTrace());
                    return -1;
                }
            }
        }




        /// <summary>
        /// Index is zero-based into the driver's current handle list. An out-of-range value throws
        /// inside the try and goes through the same error handling.
        /// </summary>
        public void SetWindow(int Index)
        {
            try
            {
                var windows = driver.WindowHandles;
                driver.SwitchTo().Window(windows[Index]);
            }
            catch (Exception ex)
            {
                string name = "SetWindow";
                // Every branch logs the error. Without the popup, the failure is only recorded and
                // the method returns normally.
                if (ExtremeTest.bShowErrorPopup)
                {
                    var f = new Form { TopMost = true };
                    DialogResult result = MessageBox.Show(f, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(name, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(name, rp.StackTrace());
                            // The retry re-reads the window handles, so windows opened or closed
                            // since the failure are taken into account.
                            SetWindow(Index);
                            break;
                        case "Ignore":
                            rp.ActionError(name, rp.StackTrace());
                            break;
                    }
                }
               
                else
                {
                    rp.ActionError(name, rp.StackTrace());
                }
            }
        }

       

    }
}
