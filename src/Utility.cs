/*
 * Gives test scripts helpers for processes, app launch, script evaluation, screenshots, the
 * clipboard, test data and printed output. Most methods that can fail catch the exception and
 * handle it the same way. If ExtremeTest.bShowErrorPopup is set, a topmost Abort/Retry/Ignore box
 * shows the message and the script stack trace. Every choice first logs an action error through
 * rp. Abort then interrupts Script.engine, Retry calls the same method again with the same
 * arguments, and Ignore calls sp.Ignore. With the popup off, only the error row is logged.
 * Value-returning methods give a fallback (null or -1) unless Retry succeeds.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace TesterAt
{
    internal class Utility
    {

        /// <summary>
        /// Reports action errors and supplies the stack-trace text shown in every error popup.
        /// </summary>
        Report rp = new Report();
        /// <summary>
        /// Its Ignore method runs when the user picks Ignore in an error popup.
        /// </summary>
        Support sp = new Support();
        Print pt = new Print();
         /// <summary>
         /// Kills every running process whose name matches, so "notepad" ends all open instances
         /// and a name with no match does nothing. Process.GetProcessesByName expects the name
         /// without the ".exe" extension.
         /// </summary>
         public void  KillProcessByName(string sProcName)
        {
            try
            {
                foreach (Process proc in Process.GetProcessesByName(sProcName))
                {
                    // If one Kill throws, the loop stops and later matches stay alive. Retry
                    // starts a fresh scan, so processes already killed are not looked up again.
                    proc.Kill();
                }
            }
            catch (Exception ex)
            {
                string action = "KillProcessByName";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    // The dialog result is matched by its enum name text. Retry recurses with no
                    // limit, so a process that can't be killed keeps bringing the box back until
                    // Abort or Ignore is chosen.
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            KillProcessByName(sProcName);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else { rp.ActionError(action, rp.StackTrace()); }
            }
        }

        public void KillProcessByID(int sProcName)
        {
            try
            {
                // GetProcessById throws if no process has this id, for example one that has
                // already exited. That sends the call into the error path rather than passing
                // silently.
                Process proc = Process.GetProcessById(sProcName);
                proc.Kill();
            }
            catch (Exception ex)
            {
                string action = "KillProcessByID";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            KillProcessByID(sProcName);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else { rp.ActionError(action, rp.StackTrace()); }
            }
        }
        /// <summary>
        /// Shows a modal message with the value's text. For the time the box is open,
        /// ExtremeTest.isPaused is forced to true.
        /// </summary>
        public void Popup(object sProcName)
        {
            bool isPause = false;
            // The earlier pause state is saved so that closing the box restores it. A script that
            // was already paused stays paused and is not resumed by mistake.
            isPause = ExtremeTest.isPaused;
            ExtremeTest.isPaused = true;
            System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, sProcName.ToString());
            ExtremeTest.isPaused = isPause;

        }
        /// <summary>
        /// Passes the string to the script engine and returns the engine's result text. On failure
        /// it returns null, or the result of a successful Retry.
        /// </summary>
        public String Eval(string str)
        {
            try
            {
                return Script.engine.ExecuteCommand(str);
            }
            catch (Exception ex)
            {
                string action = "Eval";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            // The Retry result is returned directly, so a later success still
                            // reaches the caller.
                            return Eval(str);

                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                    return null;
                }
                else { rp.ActionError(action, rp.StackTrace()); return null; }

            }
        }




        /// <summary>
        /// Launches the app with an empty argument string and Timeout 300. Through the loop in the
        /// three-argument overload, that waits about 30 seconds for a main window.
        /// </summary>
        public Int32 StartApp(string AppPath)
           
        {
            try
            {
                 return StartApp(AppPath, "", 300);
            }

            catch (Exception ex)
            {
                string action = "StartApp";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            return StartApp(AppPath);
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;
       
                    }
                    return -1;
                }
                else { rp.ActionError(action, rp.StackTrace());  return -1; }
            }
        }

        /// <summary>
        /// Uses Timeout 3000, which waits about 300 seconds for a main window. That is ten times
        /// the wait used by the path-only overload.
        /// </summary>
        public Int32 StartApp(string AppPath,string Arg)

        {
            try
            {
                return StartApp(AppPath, Arg, 3000);
            }
         
            catch (Exception ex)
            {
                string action = "StartApp";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            return StartApp(AppPath,Arg);
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                    return -1;
                }
                else { rp.ActionError(action, rp.StackTrace()); return -1; }
            }
        }

        /// <summary>
        /// Same as the path-only overload, but the caller picks the Timeout and no arguments are
        /// passed.
        /// </summary>
        public Int32 StartApp(string AppPath,Int32 Timer)

        {
            try
            {
                return StartApp( AppPath, "", Timer);
            }

            catch (Exception ex)
            {
                string action = "StartApp";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            return StartApp(AppPath,Timer);
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                    return -1;
                }
                else { rp.ActionError(action, rp.StackTrace());  return -1; }
            }
        }


        /// <summary>
        /// Starts the process, then polls until it has a main window or the timeout passes, and
        /// returns that window handle as an Int32. If no window appears in time, the handle is
        /// still IntPtr.Zero, so the result is 0. Any exception gives -1 unless Retry succeeds.
        /// </summary>
        public Int32 StartApp(string AppPath, string Arg, Int32 Timeout)

        {
            try
            {  
                ProcessStartInfo startInfo = new ProcessStartInfo();
                Process process = new Process();
                startInfo.FileName = AppPath;
                // When Arg is null, Arguments keeps its empty default.
                if (Arg != null)
                {
                    startInfo.Arguments = Arg;
                }
                process.StartInfo = startInfo;
                process.Start();
                // Refresh clears the cached process data. Without it, MainWindowHandle would keep
                // its first value and the loop would never see the window appear.
                process.Refresh();
                int t = 0;
                while (process.MainWindowHandle.Equals(IntPtr.Zero))
                {
                    // t counts milliseconds slept, in steps of 100, and is compared with Timeout *
                    // 100. With Timeout 300, the loop breaks once t exceeds 30000, which is after
                    // 301 sleeps, or about 30.1 seconds.
                    if (t > (Timeout * 100))
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    t = t + 100;
                    process.Refresh();
                }
               return (Int32)process.MainWindowHandle;
            }
            catch (Exception ex)
            {
                string action = "StartApp";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            return StartApp(AppPath, Arg, Timeout);
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                    return -1;
                }
                else { rp.ActionError(action, rp.StackTrace()); return -1; }
            }
        }


        /// <summary>
        /// Stops the running script, records a completed-test row and sets ExtremeTest.isEnd. Any
        /// exception is swallowed, and an exception from one step skips the steps after it without
        /// any report.
        /// </summary>
        public void QuitTest()
        {
            try
            { Script.engine.Interrupt();
                // A new Report is used here instead of the rp field.
                Report rp = new Report();
                rp.Complete("Test Stoped","Test exited by User programatically");
                ExtremeTest.isEnd = true; }
            catch { }
        }

        /// <summary>
        /// Blocks the calling thread for the given number of seconds, for example 5 gives 5000 ms.
        /// </summary>
        public void Wait(Int32 timer)
        {
            try { 
                // timer is in seconds. An exception, such as a negative value, gives an error row.
                Thread.Sleep(timer * 1000); }
            catch { rp.ActionError("Wait", rp.StackTrace()); }




        }

        /// <summary>
        /// Saves the primary screen only, at its full bounds, in 32-bit ARGB. The file is always
        /// written as PNG, whatever extension filepath has.
        /// </summary>
        public  void CaptureScreenBitmap(string filepath)
        {

            try
            {
                System.Drawing.Bitmap Bitmap = new System.Drawing.Bitmap(

                        Screen.PrimaryScreen.Bounds.Width,

                        Screen.PrimaryScreen.Bounds.Height,

                        System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                System.Drawing.Graphics gs = System.Drawing.Graphics.FromImage(Bitmap);

                // The copy starts at the screen's top-left corner and lands at 0,0 in the bitmap,
                // so it fills the bitmap exactly.
                gs.CopyFromScreen(

                   Screen.PrimaryScreen.Bounds.X,

                   Screen.PrimaryScreen.Bounds.Y,

                   0,

                   0,

                   Screen.PrimaryScreen.Bounds.Size,

                   System.Drawing.CopyPixelOperation.SourceCopy);

                Bitmap.Save(filepath, System.Drawing.Imaging.ImageFormat.Png);
                // The graphics and bitmap are released only after Save, since Save reads the
                // pixels from the bitmap.
                gs.Dispose();
                Bitmap.Dispose();
            }
            catch (Exception ex)
            {
                string action = "CaptureScreenBitmap";
                if (ExtremeTest.bShowErrorPopup)
                {
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dialogResult.ToString())
                    {
                        case "Abort":
                            rp.ActionError(action, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(action, rp.StackTrace());
                            CaptureScreenBitmap(filepath);
                            break;
                        case "Ignore":
                            rp.ActionError(action, rp.StackTrace());
                            sp.Ignore();
                            break;

                    }
                }
                else { rp.ActionError(action, rp.StackTrace()); }
            }


        }


        /// <summary>
        /// Returns the script engine's current stack trace, or an empty string if the engine can't
        /// give one.
        /// </summary>
        public String StackTrace()
        {
            try
            {
                
                return Script.engine.GetStackTrace();
                
            }
            catch { return "";}
        }


        /// <summary>
        /// Looks up a test-data value by the upper-cased key, so "user" and "User" both read the
        /// entry stored under "USER". Any exception, such as from a null str or a lookup that
        /// fails, yields an empty string.
        /// </summary>
        public String Environment(string str)
        {
            try
            {
                return ExtremeTest.TestData[str.ToUpper()].ToString();
            }
            catch { return ""; }
        }
        /// <summary>
        /// Clipboard calls need an STA thread. An exception from the clipboard here gives an empty
        /// string instead of an error.
        /// </summary>
        public String GetClipboardText()
        {
            try
            {
                return System.Windows.Forms.Clipboard.GetText();
            }
            catch { return ""; }
        }
        /// <summary>
        /// Errors, for example a null or empty sClip rejected by Clipboard.SetText, are swallowed
        /// and the clipboard stays as it was.
        /// </summary>
        public void SetClipboardText(string sClip)
        {
            try
            {
                System.Windows.Forms.Clipboard.SetText(sClip);
            }
            catch { }
        }

        public void ClearClipborad()
        {
             try
            {  System.Windows.Forms.Clipboard.Clear(); }
            catch { }
        }

            /// <summary>
            /// Adds the value's text to ExtremeTest.PrintValue with CRLF between entries and no
            /// separator before the first. Printing "a" and then "b" gives "a\r\nb".
            /// </summary>
            public void PrintOut(object str)
        {
            if (ExtremeTest.PrintValue == "")
            {
                ExtremeTest.PrintValue = str.ToString();
            }
            else
            {
                ExtremeTest.PrintValue = ExtremeTest.PrintValue + "\r\n" + str.ToString();
            }
        }

        /// <summary>
        /// Percent-encodes every character that is not unreserved in URI data. For example, "a
        /// b&amp;c" becomes "a%20b%26c".
        /// </summary>
        public string EncodeURl(string str)
                {
                    return Uri.EscapeDataString(str);
                }
    
        
          /// <summary>
          /// Reverses EncodeURl by decoding percent escapes, so "a%20b%26c" gives back "a b&amp;c".
          /// </summary>
          public string UnEncodeURl(string str)
        {
            return Uri.UnescapeDataString(str);
        }

        /// <summary>
        /// Returns the process working directory, which can differ from the folder the executable
        /// is in.
        /// </summary>
        public string GetCurrentDirectory()
        {
            return Directory.GetCurrentDirectory();
        }


    }
}
