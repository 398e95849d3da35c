/*
 * Sets up Selenium for several browsers one step at a time: a remote-options object, a Firefox
 * profile and its settings, and Chrome options followed by a Chrome driver built from them. The
 * methods share the partial class's fields drOptions, prof, chOptions and driver, so call order
 * matters. InitializeFireFoxProfile must come before any profile setter, and
 * InitializeChromeOptions before any Chrome option adder and before InitializeChromeDriver. Each
 * method wraps one Selenium call; on an exception it either logs through rp.ActionError or, when
 * ExtremeTest.bShowErrorPopup is true, shows an Abort/Retry/Ignore dialog and acts on the choice.
 * Nothing is rethrown, so callers never see a failure as an exception.
 */
using System;
using System.Windows.Forms;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.UI;
using OpenQA.Selenium.Interactions;
using System.Diagnostics;


namespace TesterAt
{
public partial class WDriver {
    /// <summary>
    /// Puts a fresh Appium options object into drOptions. All four Use..._RemoteOptions methods
    /// write this same field, so whichever runs last decides which options it holds.
    /// </summary>
    public void UseAppium_RemoteOptions()
    {
        try
        {
            // The field is assigned only after the constructor returns, so if construction throws,
            // drOptions keeps the value it had before this call.
            drOptions = new OpenQA.Selenium.Appium.AppiumOptions();
        }
        catch (Exception ex)
        {
            // This label goes to rp.ActionError on every path below, both with and without the
            // dialog, so the log shows which wrapper failed.
            String meth = "UseAppium_RemoteOptions";
            // When the static flag is true, failures become interactive. When it is false, the
            // error is only logged and the method returns to its caller.
            if (ExtremeTest.bShowErrorPopup == true)
            {
                // A new form with TopMost set is passed as the owner of the message box, so the
                // dialog is parented to a topmost window.
                Form form = new Form() { TopMost = true };
                // The message is the exception text, then a CRLF, then the trace from
                // rp.StackTrace(). The AbortRetryIgnore button set produces the three results the
                // case labels below expect.
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                // The switch compares the enum value's name as a string:
                // DialogResult.Abort.ToString() gives "Abort", and likewise for the others. A
                // result matching none of the three cases falls through with nothing logged.
                switch (result.ToString())
                {
                    case "Abort":
                        // Each branch logs before it acts, so every dialog produces exactly one
                        // ActionError entry whichever button is chosen.
                        rp.ActionError(meth, rp.StackTrace());
                        // Abort calls Interrupt on Script.engine; after that this method returns
                        // normally.
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry calls this same method again, one call deeper. For example, the
                        // first attempt fails, Retry is chosen (one log entry), the second attempt
                        // sets drOptions, and both calls then return. A second failure shows a new
                        // dialog from inside the nested call.
                        UseAppium_RemoteOptions();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        // Ignore logs and calls sp.Ignore(); drOptions is left as it was before
                        // the failed attempt.
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                // Log-only path: no dialog, no retry and no interrupt. The caller carries on
                // because the exception is swallowed here.
                rp.ActionError(meth, rp.StackTrace());
            }
        }

    }
    /// <summary>
    /// Same shape as UseAppium_RemoteOptions, but stores Edge options. Calling it after another
    /// Use..._RemoteOptions method replaces that method's object in drOptions.
    /// </summary>
    public void UseEdge_RemoteOptions()
    {
        try
        {
            // On failure the previous drOptions value survives, which may be options for a
            // different browser from an earlier call.
            drOptions = new OpenQA.Selenium.Edge.EdgeOptions();
        }
        catch (Exception ex)
        {
            String meth = "UseEdge_RemoteOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry takes no arguments, so it simply attempts to construct EdgeOptions
                        // again.
                        UseEdge_RemoteOptions();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                // With the popup flag off, the failure is recorded and control returns to the
                // caller with drOptions unchanged.
                rp.ActionError(meth, rp.StackTrace());
            }
        }

    }
    /// <summary>
    /// Stores Opera options in drOptions, replacing whatever an earlier Use..._RemoteOptions call
    /// left there.
    /// </summary>
    public void UseOpera_RemoteOptions()
    {
        try
        {
            // Only this constructor call is guarded; the handling below is identical to the Edge
            // and Appium variants apart from the label.
            drOptions = new OpenQA.Selenium.Opera.OperaOptions();
        }
        catch (Exception ex)
        {
            String meth = "UseOpera_RemoteOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry re-enters this method with nothing changed, so it succeeds only if
                        // the cause of the first exception has gone away.
                        UseOpera_RemoteOptions();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }


    }
    /// <summary>
    /// Stores Safari options in drOptions; as with its three siblings, the last of these methods
    /// called determines the field's content.
    /// </summary>
    public void UseSafari_RemoteOptions()
    {
        try
        {
            // Assignment happens only after a successful construction, so a failure never leaves
            // drOptions half-set.
            drOptions = new OpenQA.Selenium.Safari.SafariOptions();
        }
        catch (Exception ex)
        {
            String meth = "UseSafari_RemoteOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Each Retry adds one more level of nesting until an attempt succeeds or
                        // another button is chosen.
                        UseSafari_RemoteOptions();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                // Log-only path for Safari options; nothing else changes.
                rp.ActionError(meth, rp.StackTrace());
            }
        }


    }
    /// <summary>
    /// Creates a new Firefox profile with Selenium's defaults and stores it in prof. Every other
    /// _FirefoxProfile method here reads prof, so this or the directory overload must run first.
    /// Calling it again replaces the profile and drops settings made on the old one.
    /// </summary>
    public void InitializeFireFoxProfile()
    {
        try
        {
            // If construction throws, prof keeps any earlier profile, and later setters will act
            // on that older object.
            prof = new FirefoxProfile();
        }
        catch (Exception ex)
        {
            // The logged label is "InitializeProfile_Firefox", not this method's name, and the
            // directory overload logs the same label, so the log alone does not say which overload
            // failed.
            String meth = "InitializeProfile_Firefox";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry calls the parameterless overload again, producing a new default
                        // profile if it succeeds.
                        InitializeFireFoxProfile();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }

    }
    /// <summary>
    /// Builds prof from an existing profile directory rather than from defaults. ProfileDirectory
    /// goes to Selenium unchanged, and any exception Selenium raises for it is handled by the catch
    /// below.
    /// </summary>
    public void InitializeFireFoxProfile(string ProfileDirectory)
    {
        try
        {
            // As with the parameterless overload, prof changes only when the constructor returns
            // successfully.
            prof = new FirefoxProfile(ProfileDirectory);
        }
        catch (Exception ex)
        {
            String meth = "InitializeProfile_Firefox";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry passes the same ProfileDirectory again, so the retry sees
                        // identical input. Only a change made outside this call, such as the
                        // directory becoming available, can change the outcome.
                        InitializeFireFoxProfile(ProfileDirectory);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }

    }
    /// <summary>
    /// Calls Selenium's Clean on the current prof. If prof is null because no Initialize call has
    /// succeeded, the call throws NullReferenceException, which lands in this catch like any other
    /// failure.
    /// </summary>
    public void Clean_FirefoxProfile()
    {
        try
        {
            prof.Clean();
        }
        catch (Exception ex)
        {
            String meth = "Clean_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry calls Clean again on the same prof object, since no argument or
                        // field is changed between attempts.
                        Clean_FirefoxProfile();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Adds an extension, given by Ext, to prof before the profile is used. The string is passed to
    /// Selenium as-is, and any error it raises for that value surfaces only through the handling
    /// below.
    /// </summary>
    public void AddExtension_FirefoxProfile(String Ext)
    {
        try
        {
            // Requires prof to have been created by InitializeFireFoxProfile; otherwise this
            // throws and is handled as a failure.
            prof.AddExtension(Ext);
        }
        catch (Exception ex)
        {
            String meth = "AddExtension_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry re-adds the same Ext value to the same profile.
                        AddExtension_FirefoxProfile(Ext);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Sets the profile's AcceptUntrustedCertificates flag to bAccept. Like the other boolean
    /// setters below, it is a single property assignment, so a failure here usually means prof
    /// itself is unusable, for example null.
    /// </summary>
    public void AcceptUntrustedCertificates_FirefoxProfile(Boolean bAccept)
    {
        try
        {
            prof.AcceptUntrustedCertificates = bAccept;
        }
        catch (Exception ex)
        {
            String meth = "AcceptUntrustedCertificates_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry passes the same bAccept, so the property ends with the same value
                        // if the retry succeeds.
                        AcceptUntrustedCertificates_FirefoxProfile(bAccept);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Sets AlwaysLoadNoFocusLibrary on prof from bAccept. The parameter name is shared with the
    /// certificate setters but carries this property's value.
    /// </summary>
    public void AlwaysLoadNoFocusLibrary_FirefoxProfile(Boolean bAccept)
    {
        try
        {
            // The value applies only to the profile object currently in prof; replacing prof later
            // through InitializeFireFoxProfile discards it.
            prof.AlwaysLoadNoFocusLibrary = bAccept;
        }
        catch (Exception ex)
        {
            String meth = "AlwaysLoadNoFocusLibrary_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        AlwaysLoadNoFocusLibrary_FirefoxProfile(bAccept);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Sets AssumeUntrustedCertificateIssuer on prof. It is independent of
    /// AcceptUntrustedCertificates, so each flag needs its own call.
    /// </summary>
    public void AssumeUntrustedCertificateIssuer_FirefoxProfile(Boolean bAccept)
    {
        try
        {
            prof.AssumeUntrustedCertificateIssuer = bAccept;
        }
        catch (Exception ex)
        {
            String meth = "AssumeUntrustedCertificateIssuer_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry reapplies the same boolean to the same profile.
                        AssumeUntrustedCertificateIssuer_FirefoxProfile(bAccept);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Sets DeleteAfterUse on prof to bAccept, a flag stored on the profile object.
    /// </summary>
    public void DeleteAfterUse_FirefoxProfile(Boolean bAccept)
    {
        try
        {
            prof.DeleteAfterUse = bAccept;
        }
        catch (Exception ex)
        {
            String meth = "DeleteAfterUse_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry repeats the assignment with the same value.
                        DeleteAfterUse_FirefoxProfile(bAccept);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Sets EnableNativeEvents on prof to bAccept; as with the other setters, it has no effect on a
    /// profile created after this call.
    /// </summary>
    public void EnableNativeEvents_FirefoxProfile(Boolean bAccept)
    {
        try
        {
            prof.EnableNativeEvents = bAccept;
        }
        catch (Exception ex)
        {
            String meth = "EnableNativeEvents_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // On Retry the same flag value is applied again.
                        EnableNativeEvents_FirefoxProfile(bAccept);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Sets the profile's Port from iPort. No range check happens here, so any int, including zero
    /// or a negative number, reaches Selenium unchanged, and any exception it raises is handled
    /// below.
    /// </summary>
    public void SetPort_FirefoxProfile(int iPort)
    {
        try
        {
            prof.Port = iPort;
        }
        catch (Exception ex)
        {
            String meth = "SetPort_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry resends the same iPort.
                        SetPort_FirefoxProfile(iPort);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Boolean overload of SetPreference_FirefoxProfile. The compiler picks among the three
    /// overloads by the value's static type: ("a.b", true) goes here, ("a.b", 3) to the int
    /// overload and ("a.b", "x") to the string one.
    /// </summary>
    public void SetPreference_FirefoxProfile(String pref, bool val)
    {
        try
        {
            // The preference name is passed through unchecked; an empty or unknown name is left
            // for Selenium to accept or reject.
            prof.SetPreference(pref, val);
        }
        catch (Exception ex)
        {
            // All three SetPreference overloads log this same label, so the log does not show
            // which value type was involved.
            String meth = "SetPreference_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        SetPreference_FirefoxProfile(pref, val);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }

    /// <summary>
    /// Integer overload: a call such as SetPreference_FirefoxProfile("a.b", 5) stores the
    /// preference as a number.
    /// </summary>
    public void SetPreference_FirefoxProfile(String pref, int val)
    {
        try
        {
            prof.SetPreference(pref, val);
        }
        catch (Exception ex)
        {
            String meth = "SetPreference_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry calls the int overload again, because val is still typed int here.
                        SetPreference_FirefoxProfile(pref, val);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }

    /// <summary>
    /// String overload: a numeric-looking value such as "5" passed as a string arrives here and is
    /// stored as a string preference, not as an integer.
    /// </summary>
    public void SetPreference_FirefoxProfile(String pref, string val)
    {
        try
        {
            prof.SetPreference(pref, val);
        }
        catch (Exception ex)
        {
            String meth = "SetPreference_FirefoxProfile";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry stays on the string overload with the same name and value.
                        SetPreference_FirefoxProfile(pref, val);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }

    //create a chrome option to be used later and set options
    public void InitializeChromeOptions()
    {
        // Entry to the Chrome setup sequence: create options here, add arguments, extensions and
        // capabilities with the Add..._ChromeOptions methods, then call InitializeChromeDriver.
        try
        {
            // Replaces chOptions with an empty ChromeOptions, so anything added before this call
            // is dropped. Calling it between Add... calls and InitializeChromeDriver would start
            // Chrome without those additions.
            chOptions = new ChromeOptions();
        }
        catch (Exception ex)
        {
            String meth = "InitializeChromeOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry builds another empty options object, which is what this method
                        // normally produces.
                        InitializeChromeOptions();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Starts Chrome with ChromeDriver's default driver lookup and the current chOptions. Options
    /// are read when the driver is constructed, so Add..._ChromeOptions calls made afterward do not
    /// reach this browser. If chOptions is null, the constructor's exception goes to the catch.
    /// </summary>
    public void InitializeChromeDriver()
    {
        try
        {
            // driver is assigned only after the browser session starts successfully, so a failed
            // start leaves any earlier driver in the field.
            driver = new ChromeDriver(chOptions);
        }
        catch (Exception ex)
        {
            // All three InitializeChromeDriver overloads log the label "InitializeChromeDriver",
            // so the log does not tell them apart.
            String meth = "InitializeChromeDriver";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry tries to start a new Chrome session with the same chOptions.
                        InitializeChromeDriver();
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Same as the parameterless overload, but sDriverPath names the directory in which
    /// ChromeDriver looks for the chromedriver executable, replacing its default lookup.
    /// </summary>
    public void InitializeChromeDriver(string sDriverPath)
    {
        try
        {
            // The path and the current chOptions are both read at this moment; later changes to
            // either do not affect a driver that has already started.
            driver = new ChromeDriver(sDriverPath, chOptions);
        }
        catch (Exception ex)
        {
            String meth = "InitializeChromeDriver";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry reuses sDriverPath unchanged.
                        InitializeChromeDriver(sDriverPath);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Also sets the command timeout: iTime is in seconds and converted with TimeSpan.FromSeconds,
    /// so 60 gives one minute and 0.5 gives 500 milliseconds.
    /// </summary>
    public void InitializeChromeDriver(string sDriverPath, double iTime)
    {
        try
        {
            // A value too large for TimeSpan, or NaN, makes FromSeconds throw before the driver is
            // built, and that exception is handled by the catch below like a driver failure.
            driver = new ChromeDriver(sDriverPath, chOptions, TimeSpan.FromSeconds(iTime));
        }
        catch (Exception ex)
        {
            String meth = "InitializeChromeDriver";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry reuses both sDriverPath and iTime, so a bad timeout value fails
                        // the same way on each attempt.
                        InitializeChromeDriver(sDriverPath, iTime);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Appends one Chrome command-line argument to chOptions. It must run after
    /// InitializeChromeOptions and before InitializeChromeDriver to affect the launched browser.
    /// </summary>
    public void AddArgument_ChromeOptions(String sArg)
    {
        try
        {
            // Each call adds one argument; several switches need several calls.
            chOptions.AddArgument(sArg);
        }
        catch (Exception ex)
        {
            String meth = "AddArgument_ChromeOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry adds the same sArg to the same options object.
                        AddArgument_ChromeOptions(sArg);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }

    /// <summary>
    /// Adds a capability named sCap with a string value to chOptions. Through this wrapper,
    /// capabilities can only take string values.
    /// </summary>
    public void AddAdditionalCapability_ChromeOptions(String sCap, String sval)
    {
        try
        {
            // Like the other adders, this changes only the chOptions object present now; a later
            // InitializeChromeOptions discards it.
            chOptions.AddAdditionalCapability(sCap, sval);
        }
        catch (Exception ex)
        {
            String meth = "AddAdditionalCapability_ChromeOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry resends the same capability name and value.
                        AddAdditionalCapability_ChromeOptions(sCap, sval);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }

    /// <summary>
    /// Adds an extension supplied as a base64-encoded string rather than as a file path; compare
    /// AddExtension_ChromeOptions.
    /// </summary>
    public void AddEncodedExtension_ChromeOptions(String sArg)
    {
        try
        {
            chOptions.AddEncodedExtension(sArg);
        }
        catch (Exception ex)
        {
            String meth = "AddEncodedExtension_ChromeOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry passes the same encoded string again.
                        AddEncodedExtension_ChromeOptions(sArg);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }


    /// <summary>
    /// Tells chOptions to leave out an argument that ChromeDriver would otherwise pass to Chrome by
    /// default. This is the opposite of AddArgument_ChromeOptions, which adds one.
    /// </summary>
    public void AddExcludedArgument_ChromeOptions(String sArg)
    {
        try
        {
            chOptions.AddExcludedArgument(sArg);
        }
        catch (Exception ex)
        {
            String meth = "AddExcludedArgument_ChromeOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry reapplies the same exclusion.
                        AddExcludedArgument_ChromeOptions(sArg);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }
    /// <summary>
    /// Adds an extension by file path to chOptions. Like the other Chrome option adders, it must
    /// run after InitializeChromeOptions and before the driver starts.
    /// </summary>
    public void AddExtension_ChromeOptions(String sArg)
    {
        try
        {
            // sArg is handed to Selenium unchanged; any exception it raises for the path is
            // handled below.
            chOptions.AddExtension(sArg);
        }
        catch (Exception ex)
        {
            String meth = "AddExtension_ChromeOptions";
            if (ExtremeTest.bShowErrorPopup == true)
            {
                Form form = new Form() { TopMost = true };
                DialogResult result = MessageBox.Show(form, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                switch (result.ToString())
                {
                    case "Abort":
                        rp.ActionError(meth, rp.StackTrace());
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        rp.ActionError(meth, rp.StackTrace());
                        // Retry adds the same path again to the same options object.
                        AddExtension_ChromeOptions(sArg);
                        break;
                    case "Ignore":
                        rp.ActionError(meth, rp.StackTrace());
                        sp.Ignore();
                        break;
                }
            }
            else
            {
                // Log-only path for the last adder: the error is recorded and the method returns
                // with chOptions unchanged.
                rp.ActionError(meth, rp.StackTrace());
            }
        }
    }

}
}
