/*
 * Helper methods that test scripts call to kill and start processes, evaluate commands on the
 * nested script engine, pause, capture the primary screen, read test data, use the clipboard and
 * collect printed output. Several of these methods share one error path: the exception message and
 * a stack trace from the Report_Nested field go into a topmost Abort/Retry/Ignore dialog when
 * ExtremeTest.bShowErrorPopup is true. Each choice first records an error row through ActionError.
 * Abort then interrupts Script.engine, Retry calls the same method again with the same arguments,
 * and Ignore hands over to the Support instance. With the popup off, the error row is the only
 * effect, while the clipboard, test-data and stack-trace helpers swallow failures and return an
 * empty string or nothing.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Drawing;


namespace TesterAt
{
    internal class Utility_Nested
    {
        
        /// <summary>
        /// Supplies the stack-trace text and the ActionError rows used by the error handlers below;
        /// QuitTest creates its own local instance instead of using this one.
        /// </summary>
        private Report_Nested rp = new Report_Nested();
        /// <summary>
        /// Its Ignore method is what the Ignore button of each error dialog runs after the error
        /// row is written.
        /// </summary>
        private Support sp = new Support();
        private Print pt = new Print();

        public void KillProcessByName(string sProcName)
        {
            try
            {
                // Every running process with this name is killed, and the name goes without the
                // .exe extension as GetProcessesByName expects; when nothing matches, the loop
                // body never runs and no error is reported. If one Kill throws, the loop stops and
                // later matches stay alive until a Retry enumerates them again.
                foreach (var proc in Process.GetProcessesByName(sProcName))
                {
                    proc.Kill();
                }
            }
            catch (Exception exp)
            {
                var sFNNameValue = "KillProcessByName";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                      MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    // The DialogResult is compared by its name, so only the three buttons of the
                    // AbortRetryIgnore box are handled.
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            // Retry recurses, so each further failure writes another error row and
                            // opens another dialog one stack frame deeper.
                            KillProcessByName(sProcName);
                            break;
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
            }
        }

        public void KillProcessByID(int sProcName)
        {

            try
            {
                // GetProcessById throws when no process has this id, so a process that has already
                // exited lands in the error path rather than being skipped.
                Process proc = Process.GetProcessById(sProcName);
                proc.Kill();
            }
            catch (Exception exp)
            {
                var sFNNameValue = "KillProcessByID";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            KillProcessByID(sProcName);
                            break;
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
            }
        }


        /// <summary>
        /// Shows the argument's text in a plain message box and blocks the calling script until the
        /// box is dismissed.
        /// </summary>
        public void Popup(Object sProcName)
        {
            MessageBox.Show(sProcName.ToString());
        }
        



        public String Eval(String str)
        {
            try
            {
               // The command string goes to the nested engine and its text result is returned
               // unchanged.
               return Nested_Script.engine_Nested.ExecuteCommand(str);
            }
            catch (Exception exp)
            {
                var sFNNameValue = "Eval";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            return Eval(str);
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
                // Reached after Abort, after Ignore or with popups off, so callers must expect
                // null here; only a successful Retry returns text.
                return null;
            }
        }


        public int StartApp(String AppPath)
        {
            try
            {
                // Delegates with empty arguments and a Timeout of 300, which the three-argument
                // overload turns into a wait of about 30 seconds for a main window.
                return StartApp(AppPath, "", 300);
            }
            catch (Exception exp)
            {
                var sFNNameValue = "StartApp";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            return StartApp(AppPath);
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
                // -1 marks failure; a window handle, or 0, comes only from the three-argument
                // overload.
                return -1;
            }
        }


        public int StartApp(String AppPath, String Arg)
        {
            try
            {
                // Same delegation as above with the caller's arguments and the default Timeout of
                // 300.
                return StartApp(AppPath, Arg, 300);
            }
            catch (Exception exp)
            {
                var sFNNameValue = "StartApp";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            return StartApp(AppPath, Arg);
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
                return -1;
            }
        }

        public int StartApp(String AppPath, int Timer)
        {
            try
            {
                // Empty arguments, but the caller's Timeout, which counts units of 100 ms rather
                // than seconds.
                return StartApp(AppPath, "", Timer);
            }
            catch (Exception exp)
            {
                var sFNNameValue = "StartApp";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            return StartApp(AppPath , Timer);
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
                return -1;
            }
        }

        public int StartApp(String AppPath, String Arg, int Timeout)
        {
            try
            {

                var psi = new ProcessStartInfo();
                var proc = new Process();

                psi.FileName = AppPath;

               
                int elapsedTime;

                psi.Arguments = Arg;

                proc.StartInfo = psi;
                // Process caches its properties, so Refresh is needed after Start and on each poll
                // before MainWindowHandle can show a newly created window.
                proc.Start();
                
                proc.Refresh();

                elapsedTime = 0;
                while (proc.MainWindowHandle.Equals(IntPtr.Zero))
                {
                    // With Timeout 300 the check fails until elapsedTime reaches 30100, so the
                    // loop sleeps 301 times, about 30.1 seconds, before giving up.
                    if (elapsedTime > Timeout * 100) break;
                    
                    Thread.Sleep(100);
                    elapsedTime = elapsedTime + 100;
                    proc.Refresh();
                }


                // If no window appeared in time, the handle is still IntPtr.Zero and 0 is
                // returned, so 0 means the process started without a main window being seen, while
                // -1 means failure.
                return (Int32)proc.MainWindowHandle;
            }
            catch (Exception exp)
            {
                var sFNNameValue = "StartApp";
                if (ExtremeTest.bShowErrorPopup == true)
                {

                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            // Retry reruns the whole launch, so a process started before the
                            // failure is left running and another one may be started.
                            return StartApp(AppPath, Arg, Timeout);
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
                return -1;
            }
        }

        public void QuitTest()
        {
            try
            {
                // The nested engine is interrupted first, then completion is reported through a
                // fresh Report_Nested that hides the field of the same name; any exception from
                // either step is discarded without a trace.
                Nested_Script.engine_Nested.Interrupt();
                var rp = new Report_Nested();
                rp.Complete("Test Stoped", "Test exited by User programatically");
            }
            catch
            {

            }
        }

        /// <summary>
        /// timer is in seconds. For example, 5 gives Thread.Sleep(5000). A negative result other
        /// than -1 throws and gives an error row.
        /// </summary>
        public void Wait(int timer)
        {
            try
            {
                Thread.Sleep(timer * 1000);
            }
            catch
            {
                // Only an error row is written here; no dialog is offered, whatever
                // bShowErrorPopup holds.
                rp.ActionError("Wait", rp.StackTrace());
            }
        }

        public void CaptureScreenBitmap(string filepath)
        {
            try
            {
                // The bitmap is sized to the primary screen alone, so other monitors are not
                // captured.
                var bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Graphics gfx = Graphics.FromImage(bmp);
                // Copying starts at the screen's own origin, so a primary screen whose bounds do
                // not begin at 0,0 still lands at the bitmap's top-left corner.
                gfx.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0,
                    Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);
                // The file is always written as PNG, whatever extension filepath carries.
                bmp.Save(filepath, System.Drawing.Imaging.ImageFormat.Png);
                gfx.Dispose();
                bmp.Dispose();
            }
            catch (Exception exp)
            {
                var sFNNameValue = "CaptureScreenBitmap";
                if (ExtremeTest.bShowErrorPopup == true)
                {
                    var result = MessageBox.Show(new Form { TopMost = true }, exp.Message + " \r\n " + rp.StackTrace(), "Error",
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (result.ToString())
                    {
                        case "Abort":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            CaptureScreenBitmap(filepath);
                            break;
                        case "Ignore":
                            rp.ActionError(sFNNameValue, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else
                {
                    rp.ActionError(sFNNameValue, rp.StackTrace());
                }
            }
        }

        public string StackTrace()
        {
            try
            {
                // Exposes the Report_Nested stack trace to scripts, turning any failure into an
                // empty string.
                return rp.StackTrace();
            }
            catch
            {
                return "";
            }
        }

        public String Environment(String str)
        {
            try
            {
                // The key is upper-cased before lookup, so Environment("url") reads the entry
                // stored under "URL", and only upper-case keys in TestData can ever be found.
                return ExtremeTest.TestData[str.ToUpper()].ToString();
            }
            catch
            {
                // Any failure in the lookup or in ToString yields an empty string, so callers
                // cannot tell an absent entry from an empty one.
                return "";
            }
        }


        public String GetClipboardText()
        {
            try
            {
                // Clipboard access throws, for example, when the calling thread is not
                // single-threaded apartment; such failures read as an empty string.
                return Clipboard.GetText();
            }
            catch
            {
                return "";
            }
        }

        public void SetClipboardText(String sClip)
        {
            try
            {
                // SetText throws on a null or empty string, and that exception is swallowed like
                // any other failure, leaving the clipboard as it was.
                Clipboard.SetText(sClip);
            }
            catch
            {

            }
        }

        public void ClearClipborad()
        {
            try
            {
                // Failures are swallowed here in the same way as in the setter.
                Clipboard.Clear();
            }
            catch
            {

            }
        }


        public void PrintOut(string str)
        {
            // Lines are joined with CRLF and the first line gets no leading separator:
            // PrintOut("a") followed by PrintOut("b") leaves "a", CRLF, "b".
            if (ExtremeTest.PrintValue == "")
                ExtremeTest.PrintValue = str.ToString();
            else ExtremeTest.PrintValue = ExtremeTest.PrintValue + "\r\n" + str.ToString();

        }

        public String EncodeURl(string str)
        {
            // Percent-encodes every character outside the unreserved set, so "a b&c" becomes
            // "a%20b%26c"; UnEncodeURl reverses the encoding.
            return Uri.EscapeDataString(str);
        }

        public String UnEncodeURl(string str)
        {
            return Uri.UnescapeDataString(str);
        }

    }
}
