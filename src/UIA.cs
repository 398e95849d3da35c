/*
 * Drives desktop applications through Windows UI Automation for scripted tests. Each public action
 * resolves a locator string to an AutomationElement with getElement, then reads a property,
 * applies a control pattern such as Value, Toggle, ExpandCollapse or Transform, or sends a mouse
 * click at screen coordinates through oNative. Locators are steps joined by ">==>"; each step is a
 * control type name or OBJECT followed by comma-separated PROPERTY::value entries, searched below
 * RootElem or the desktop root. Most actions catch their own failures and record them with
 * rp.ActionError, and when ExtremeTest.bShowErrorPopup is set they also offer Abort, Retry or
 * Ignore. SetRoot, ResetRoot and the two SearchElementBy methods change fields that every later
 * lookup reads, so they must run before the lookups they are meant to affect.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Forms;

namespace TesterAt
{
    /// <summary>
    /// Overloads that take iNode first find the element, then index the collection that FindAll
    /// returns for keyboard-focusable elements over its subtree. TreeScope.Subtree includes the
    /// element itself, so iNode 0 is the found element whenever it is focusable. An iNode at or
    /// past the collection's count fails into the method's error handler. GetChildCount and
    /// GetSubtreeCount index every subtree element instead. Getters report failure as "" or -1, and
    /// void actions report it only through rp and the dialog.
    /// </summary>
    class UIA
    {
        /// <summary>
        /// Search start for getElement. Null means AutomationElement.RootElement, the desktop.
        /// SetRoot narrows it to one element and ResetRoot clears it, and the value persists across
        /// every call until one of them runs.
        /// </summary>
        AutomationElement RootElem = null;
        /// <summary>
        /// Scope used only for OBJECT steps in getElements; control-type steps in getElement always
        /// search TreeScope.Subtree. Subtree is the starting value, and the two SearchElementBy
        /// methods switch it.
        /// </summary>
        TreeScope searchStrategy = TreeScope.Subtree;
        /// <summary>
        /// Receives the integer screen coordinates worked out by the click and highlight methods;
        /// every mouse click in this class goes through it.
        /// </summary>
        Native oNative = new Native();
        /// <summary>
        /// getElement hands this field any locator that contains no "::" and continues with the
        /// string it returns.
        /// </summary>
        OR oRep = new OR();
        /// <summary>
        /// Supplies the StackTrace text shown in error dialogs and takes the ActionError entries
        /// written on each handled failure.
        /// </summary>
        Report rp = new Report();

        /// <summary>
        /// Resolves the locator once with bSupress true, so a locator that matches nothing returns
        /// null instead of opening a dialog. Reading Current on that null then throws into the
        /// catch below, which answers false.
        /// </summary>
        public bool Exist(string strObject)
        {
            try
            {
                AutomationElement _element = getElement(strObject, true);
                int hwnd = _element.Current.NativeWindowHandle;

                // Only a positive native window handle counts as existing. An element that is
                // found but has no window handle of its own reports 0 and so also gives false.
                if (hwnd > 0)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                // Any exception, including one from oRep.GetObjects for a named object, becomes
                // false with nothing logged.
                return false;
            }
        }

        /// <summary>
        /// Polls until the element reports a positive window handle or the sleep counter passes
        /// Timeout seconds. With Timeout 2 the counter reads 2000 after 20 passes, which is not
        /// greater than 2000, so a 21st pass runs before the check at 2100 stops the loop; that is
        /// at least 2.1 s of sleep plus lookup time. Timeout 0 still makes one pass, and a negative
        /// Timeout stops before any lookup and returns false.
        /// </summary>
        public bool Exist(string strObject, int Timeout)
        {
            try
            {
                AutomationElement _element = null;
                int hwnd = 0;
                int endtime = 0;

                while (hwnd.Equals(0))
                {
                    // The counter adds up only slept milliseconds, not the time each lookup takes,
                    // so the real wait is longer than Timeout whenever lookups are slow.
                    if (endtime > (Timeout * 1000))
                    {
                        break;
                    }
                    // Both steps swallow their own failures. A suppressed lookup returns null, the
                    // handle read on null throws, and hwnd keeps its value of 0, so the loop tries
                    // again on the next pass.
                    try { _element = getElement(strObject, true); } catch { }
                    try { hwnd = _element.Current.NativeWindowHandle; } catch { }

                    // The sleep also runs on the pass that finds the handle, so even an immediate
                    // success costs 100 ms.
                    System.Threading.Thread.Sleep(100);
                    // The counter grows by the 100 ms slept on each pass.
                    endtime = endtime + 100;
                }

                if (hwnd > 0)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the ToString text of one UI Automation property, named case-insensitively as in
        /// getProp, for example "NAME" or "isenabled". Values without their own ToString, such as
        /// the RUNTIMEID integer array, come back as a type name. "" is returned both for a real
        /// empty value and for any failure.
        /// </summary>
        public string GetProperty(string strObject, string sVal)
        {
            try
            {
                // getElement(string) returns null rather than throwing when the locator matches
                // nothing. That case therefore surfaces on the next line as a null-reference
                // error, which the handler below reports.
                AutomationElement ae = getElement(strObject);
                // A name that getProp does not know gives a null property here, and the read then
                // fails into the same handler as a missing element.
                return ae.GetCurrentPropertyValue(getProp(sVal)).ToString();
            }
            catch (Exception ex)
            {
                // strMethod is the action name written to the error log. Both GetProperty
                // overloads write the same name, so the log does not show which one failed.
                String strMethod = "GetProperty";

                // The flag is read at the moment of failure, so changing
                // ExtremeTest.bShowErrorPopup during a run affects the very next failure.
                if (ExtremeTest.bShowErrorPopup)
                {
                    // Owning the dialog with a new TopMost form keeps it above ordinary windows.
                    // Its text is the exception message followed by the rp.StackTrace() text.
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    // The switch matches the DialogResult by its enum name, with one case per
                    // button of the AbortRetryIgnore set.
                    switch (ret.ToString())
                    {
                        case "Abort":
                            // The error row is written before Interrupt is called, so it is kept
                            // even though the script stops. The method itself still returns ""
                            // normally after Interrupt.
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            // Each Retry writes a row for the attempt that failed, so a step
                            // retried three times leaves three rows. Each failed retry also nests
                            // one more call of this method on the stack.
                            rp.ActionError(strMethod, rp.StackTrace());
                            // The retry's result is returned.
                            return GetProperty(strObject, sVal);
                        // Ignore records the failure and lets the script carry on with the empty
                        // result.
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    // Every other error path returns "". Callers cannot tell a failure apart from
                    // an empty property value.
                    return "";
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    // Without the dialog the failure is only logged and the script continues, so a
                    // caller must check for "" itself.
                    return "";
                }
            }
        }

        /// <summary>
        /// Same read as the single-element form, applied to the iNode-th keyboard-focusable element
        /// of the found element's subtree. If the found window is not focusable and FindAll returns
        /// a text box then a button, iNode 0 reads the text box and iNode 1 the button. A focusable
        /// window would take index 0 itself and shift both by one.
        /// </summary>
        public string GetProperty(string strObject, int iNode, string sVal)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children.
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));

                //Return the property of nth Child
                return col[iNode].GetCurrentPropertyValue(getProp(sVal)).ToString();
            }
            catch (Exception ex)
            {
                String strMethod = "GetProperty";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // The retry repeats the whole lookup and FindAll, so an element that
                            // appeared or moved since the failure is picked up at its current
                            // position.
                            return GetProperty(strObject, iNode, sVal);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    return "";
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    return "";
                }
            }
        }
      
        /// <summary>
        /// Reads a field of LegacyIAccessiblePattern, the Microsoft Active Accessibility view of
        /// the element. sVal is upper-cased and must be one of the nine names in the switch; any
        /// other name returns "" without an error. An element without the pattern makes
        /// GetCurrentPattern throw, and that reaches the handler below.
        /// </summary>
        public string GetLegacyProperty(string strObject, string sVal)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                
                //Implementing the LegacyIAccessible
                LegacyIAccessiblePattern legacyIAccessible = (LegacyIAccessiblePattern)ae.GetCurrentPattern(LegacyIAccessiblePattern.Pattern);
                // ToUpper makes the names case-insensitive, so "value", "Value" and "VALUE" all
                // choose the first case.
                switch (sVal.ToUpper())
                {
                    case "VALUE":
                        return legacyIAccessible.Current.Value.ToString();
                    case "ROLE":
                        // ROLE, STATE and CHILDID are numeric fields, so their decimal text is
                        // returned rather than a role or state name.
                        return legacyIAccessible.Current.Role.ToString();
                    case "STATE":
                        return legacyIAccessible.Current.State.ToString();
                    case "NAME":
                        return legacyIAccessible.Current.Name.ToString();
                    case "KEYBOARDSHORTCUT":
                        return legacyIAccessible.Current.KeyboardShortcut.ToString();
                    case "HELP":
                        return legacyIAccessible.Current.Help.ToString();
                    case "DESCRIPTION":
                        return legacyIAccessible.Current.Description.ToString();
                    case "CHILDID":
                        return legacyIAccessible.Current.ChildId.ToString();
                    case "DEFAULTACTION":
                        return legacyIAccessible.Current.DefaultAction.ToString();
                }

                // Reached only for an unlisted sVal. This empty result cannot be told apart from
                // an empty field.
                return "";
            }
            catch (Exception ex)
            {
                String strMethod = "GetLegacyProperty";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // An unlisted sVal returns "" rather than failing, so only element or
                            // pattern problems reach this Retry.
                            return GetLegacyProperty(strObject, sVal);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    return "";
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// Legacy read on the iNode-th focusable subtree element, with the same nine names and the
        /// same "" for any other name.
        /// </summary>
        public string GetLegacyProperty(string strObject, int iNode, string sVal)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                
                //Get All the Children.
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));

                //Implementing the LegacyIAccessible of the Perticular Child
                LegacyIAccessiblePattern legacyIAccessible = (System.Windows.Automation.LegacyIAccessiblePattern)col[iNode].GetCurrentPattern(LegacyIAccessiblePattern.Pattern);
                switch (sVal.ToUpper())
                {
                    case "VALUE":
                        return legacyIAccessible.Current.Value.ToString();
                    case "ROLE":
                        return legacyIAccessible.Current.Role.ToString();
                    case "STATE":
                        return legacyIAccessible.Current.State.ToString();
                    case "NAME":
                        return legacyIAccessible.Current.Name.ToString();
                    case "KEYBOARDSHORTCUT":
                        return legacyIAccessible.Current.KeyboardShortcut.ToString();
                    case "HELP":
                        return legacyIAccessible.Current.Help.ToString();
                    case "DESCRIPTION":
                        return legacyIAccessible.Current.Description.ToString();
                    case "CHILDID":
                        return legacyIAccessible.Current.ChildId.ToString();
                    case "DEFAULTACTION":
                        return legacyIAccessible.Current.DefaultAction.ToString();
                }

                return "";
            }
            catch (Exception ex)
            {
                String strMethod = "GetLegacyProperty";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            return GetLegacyProperty(strObject, iNode, sVal);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    return "";
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// Counts the direct children matched by Condition.TrueCondition. A failure gives -1, which
        /// a caller can tell apart from a real count of 0 for an element with no children.
        /// </summary>
        public int GetChildCount(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElementCollection col = ae.FindAll(TreeScope.Children, Condition.TrueCondition);

                return col.Count;
            }
            catch (Exception ex)
            {
                String strMethod = "GetChildCount";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // The retry's result is returned.
                            return GetChildCount(strObject);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    // After Abort or Ignore the sentinel -1 is returned; after Retry the count
                    // from the repeated call is returned instead.
                    return -1;
                }
                else
                {
                    rp.ActionError(strMethod, rp.StackTrace());
                    // Without the dialog a failure is logged and -1 comes back, so callers that
                    // compare the count should treat negative values as errors.
                    return -1;
                }
            }
        }

        /// <summary>
        /// Unlike most iNode overloads, iNode here indexes every element of the subtree, focusable
        /// or not. The result counts the direct children of the chosen element.
        /// </summary>
        public int GetChildCount(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // TrueCondition keeps elements that are not keyboard-focusable, so index positions
                // here differ from those used by Click, SetValue and the other iNode overloads on
                // the same element.
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, Condition.TrueCondition);
                ae = col[iNode];
                // Children scope excludes the chosen element itself, so a leaf gives 0.
                AutomationElementCollection Childcol = ae.FindAll(TreeScope.Children, Condition.TrueCondition);

                return Childcol.Count;
            }
            catch (Exception ex)
            {
                string strMethod = "GetChildCount";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            return GetChildCount(strObject, iNode);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    // -1 marks failure here as in the single-element form.
                    return -1;
                }
                else
                {
                    rp.ActionError(strMethod, rp.StackTrace());
                    return -1;
                }
            }
        }

        /// <summary>
        /// Subtree scope counts the element itself along with every descendant, so an element with
        /// no descendants gives 1 and a failure gives -1.
        /// </summary>
        public int GetSubtreeCount(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, Condition.TrueCondition);

                return col.Count;
            }
            catch (Exception ex)
            {
                String strMethod = "GetSubtreeCount";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            return GetSubtreeCount(strObject);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    return -1;
                }
                else
                {
                    rp.ActionError(strMethod, rp.StackTrace());
                    return -1;
                }
            }
        }

        public int GetSubtreeCount(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, Condition.TrueCondition);
                ae = col[iNode];
                // As in GetSubtreeCount(string), the chosen element is part of its own count.
                // iNode indexes all subtree elements, as in GetChildCount(string, int). Picking
                // the found element itself gives the same count as the single-element form.
                AutomationElementCollection Childcol = ae.FindAll(TreeScope.Subtree, Condition.TrueCondition);

                return Childcol.Count;
            }
            catch (Exception ex)
            {
                string strMethod = "GetSubtreeCount";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            return GetSubtreeCount(strObject, iNode);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    return -1;
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    return -1;
                }
            }
        }

        /// <summary>
        /// Flips the control's state once through TogglePattern. A three-state check box cycles
        /// through its states in a fixed order, so reaching one particular state may take more than
        /// one call, and nothing here reads the state first.
        /// </summary>
        public void Toggle(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                TogglePattern togPattern = ae.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
                togPattern.Toggle();//Toggle the Object
            }
            catch (Exception ex)
            {
                String strMethod = "Toggle";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // For a void action, Retry runs the whole action again, which handles
                            // its own failure, and this call then ends without further work.
                            Toggle(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Toggles the iNode-th focusable element in the subtree, indexed as described on the
        /// class.
        /// </summary>
        public void Toggle(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));

                //Toggle the Perticular Element
                TogglePattern togPattern = col[iNode].GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
                togPattern.Toggle();
            }
            catch (Exception ex)
            {
                String strMethod = "Toggle";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // A retried toggle recounts the focusable elements before picking
                            // iNode again.
                            Toggle(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus to the element. UI Automation's SetFocus throws
        /// InvalidOperationException for an element that cannot take focus, and that failure
        /// reaches the handler.
        /// </summary>
        public void SetFocus(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                ae.SetFocus();
            }
            catch (Exception ex)
            {
                String strMethod = "SetFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // Retry succeeds only if the element has become focusable by then;
                            // otherwise the same dialog appears again.
                            SetFocus(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Focus variant on the iNode-th focusable element. Every candidate in the collection
        /// reported IsKeyboardFocusable true when the search ran.
        /// </summary>
        public void SetFocus(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));

                //Set focus to the Perticular Element
                col[iNode].SetFocus();
            }
            catch (Exception ex)
            {
                String strMethod = "SetFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SetFocus(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Writes sVal as the control's whole value through ValuePattern rather than by typing
        /// keys, so any text already present is replaced and no keystrokes are simulated.
        /// </summary>
        public void SetValue(string strObject, string sVal)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // SetValuebyPattern passes its own failures on, so the dialog below covers a
                // rejected value as well as a lookup failure.
                SetValuebyPattern(ae, sVal);//Set the Value in the Object
            }
            catch (Exception ex)
            {
                String strMethod = "SetValue";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // Retry passes the same sVal, so a value that the control rejects
                            // fails again the same way.
                            SetValue(strObject, sVal);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Value write on the iNode-th focusable subtree element. Focusability is already met when
        /// the collection is built, so only the enabled, pattern and read-only checks in
        /// SetValuebyPattern are left to reject the write.
        /// </summary>
        public void SetValue(string strObject, int iNode, string sVal)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));

                //Set the Value in the Perticular Child
                SetValuebyPattern(col[iNode], sVal);
            }
            catch (Exception ex)
            {
                String strMethod = "SetValue";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SetValue(strObject, iNode, sVal);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Writes sVal through ValuePattern when the control is enabled, focusable and not
        /// read-only. A control without ValuePattern, and every rule failure, throw to the caller,
        /// whose error handler reports them.
        /// </summary>
        public void SetValuebyPattern(AutomationElement ae, string sVal)
        {
            try
            {
                // The checks run in this order and the first one that fails decides the message,
                // so a disabled edit box reports "not enabled" even if it is also read-only.
                if (ae.Current.IsEnabled == false)
                {
                    throw new InvalidOperationException("The control is not enabled.\n\n");
                }

                // Every target must be focusable, so a control that supports ValuePattern but
                // cannot take keyboard focus is refused here.
                if (ae.Current.IsKeyboardFocusable == false)
                {
                    throw new InvalidOperationException("The control is not focusable.\n\n");
                }

                object patternObj = null;
                // TryGetCurrentPattern answers false instead of throwing, which lets the message
                // name the missing pattern instead of giving a generic UI Automation error.
                if (ae.TryGetCurrentPattern(ValuePattern.Pattern, out patternObj) == false)
                {
                    throw new InvalidOperationException("The control does not support ValuePattern.");
                }
                else
                {
                    // Read-only is checked on the pattern, not on the element, so a control can be
                    // enabled and focusable yet still refuse the write here.
                    if (((ValuePattern)patternObj).Current.IsReadOnly == true)
                    {
                        throw new InvalidOperationException("The control is read-only.");
                    }
                    else
                    {
                        ((ValuePattern)patternObj).SetValue(sVal);
                    }
                }
            }
            catch (Exception ex)
            {
                // throw; rethrows the same exception object with its stack, so the messages above
                // reach the caller's dialog text unchanged.
                throw;
            }
        }

        /// <summary>
        /// Selects the element through SelectionItemPattern, which list items, tab items and radio
        /// buttons support. The cast throws when the element has no such pattern, and that failure
        /// goes to the dialog.
        /// </summary>
        public void Select(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                SelectionItemPattern selectPattern = (SelectionItemPattern)getElement(strObject).GetCurrentPattern(SelectionItemPattern.Pattern);
                try
                {
                    // A failure inside Select reaches the error dialog, as a lookup failure or a
                    // missing pattern does.
                    selectPattern.Select();
                }
                catch
                {
                    // A bare throw keeps the original exception, so the outer handler sees the
                    // same message as for a failure anywhere else in the try.
                    throw;
                }
            }
            catch (Exception ex)
            {
                String strMethod = "Select";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Select(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Selects the focusable descendant at iNode. As in the single-element form, a Select
        /// failure reaches the dialog.
        /// </summary>
        public void Select(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                // GetCurrentPattern throws InvalidOperationException when the chosen element does
                // not support selection, so an iNode that points at a plain focusable control
                // fails here.
                SelectionItemPattern selectPattern = (SelectionItemPattern)col[iNode].GetCurrentPattern(SelectionItemPattern.Pattern);
                // Select clears any other selection in a single-selection container; nothing here
                // clicks or focuses the item.
                selectPattern.Select();
            }
            catch (Exception ex)
            {
                String strMethod = "Select";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Select(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Moves a window through TransformPattern. x and y are the new screen position of its
        /// top-left corner, not an offset. A window that cannot be moved, or an element without the
        /// pattern, throws into the handler.
        /// </summary>
        public void MoveWindow(string strObject, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                TransformPattern trans = (TransformPattern)ae.GetCurrentPattern(TransformPattern.Pattern);
                trans.Move(x, y);
            }
            catch (Exception ex)
            {
                String strMethod = "MoveWindow";

                if (ExtremeTest.bShowErrorPopup)
                {
                    // Unlike most dialogs in this class, this one has no owner form, so it is not
                    // held above other windows.
                    var ret = MessageBox.Show(ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            MoveWindow(strObject, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Resizes through TransformPattern: x is the new width and y the new height, and a window
        /// that cannot be resized throws into the handler.
        /// </summary>
        public void ResizeWindow(string strObject, int x, int y)
        {
            try
            {
                //Get the Element
                AutomationElement ae = getElement(strObject);

                //Get the Transform Pattern
                TransformPattern trans = (TransformPattern)ae.GetCurrentPattern(TransformPattern.Pattern);

                //Call the Resize method
                trans.Resize(x, y);
            }
            catch (Exception ex)
            {
                String strMethod = "ResizeWindow";

                if (ExtremeTest.bShowErrorPopup)
                {
                    // As in MoveWindow, the dialog is shown without an owner form.
                    var ret = MessageBox.Show(ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ResizeWindow(strObject, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Rotates through TransformPattern by delta degrees. A control whose TransformPattern does
        /// not allow rotation throws into the handler.
        /// </summary>
        public void RotateWindow(string strObject, int delta)
        {
            try
            {
                //Get the Element
                AutomationElement ae = getElement(strObject);

                //Get the Transform Pattern
                TransformPattern trans = (TransformPattern)ae.GetCurrentPattern(TransformPattern.Pattern);

                //Call the Rotate method
                trans.Rotate(delta);
            }
            catch (Exception ex)
            {
                String strMethod = "RotateWindow";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            RotateWindow(strObject, delta);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Closes through WindowPattern. The element must be a window-level element that exposes
        /// the pattern; otherwise the cast fails into the handler.
        /// </summary>
        public void CloseWindow(string strObject)
        {
            try
            {
                //Get the Element
                AutomationElement ae = getElement(strObject);

                //Get the Window Pattern
                WindowPattern Win = (WindowPattern)ae.GetCurrentPattern(WindowPattern.Pattern);

                //Close the Window
                Win.Close();
            }
            catch (Exception ex)
            {
                String strMethod = "CloseWindow";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            CloseWindow(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Left-clicks the point that UI Automation reports as clickable on the element, passing it
        /// to oNative.MouseClick as integer screen coordinates. The casts truncate, so a point at
        /// 120.8, 40.2 is clicked at 120, 40.
        /// </summary>
        public void Click(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                System.Windows.Point targetPoint;
                // An element with no clickable point fails into the error path instead of being
                // clicked at the top-left corner of the screen.
                targetPoint = ae.GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "Click";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            // A retried click looks the element up again, so its clickable point
                            // is read afresh if the element has moved.
                            Click(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Left-clicks the clickable point of the iNode-th focusable element in the subtree.
        /// </summary>
        public void Click(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                System.Windows.Point targetPoint;
                // GetClickablePoint throws NoClickablePointException when no point of the chosen
                // element can be clicked, so no click is sent and the handler reports the failure.
                targetPoint = col[iNode].GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "Click";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Click(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Left-clicks at an offset from the top-left corner of the element's bounding rectangle,
        /// not from its clickable point. For a rectangle with Left 200.6 and Top 50 and offsets 10
        /// and 5, the click lands at (210, 55), because the corner is truncated before the offset
        /// is added.
        /// </summary>
        public void Click(string strObject, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // The rectangle is in screen coordinates, so x and y are relative to the element
                // while the click itself is absolute; no check keeps the point inside the element.
                Rect rel = (Rect)ae.GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);

                oNative.MouseClick((int)rel.Left + x, (int)rel.Top + y);
            }
            catch (Exception ex)
            {
                String strMethod = "Click";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Click(strObject, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Offset click on the iNode-th focusable element, measured from that element's
        /// bounding-rectangle corner.
        /// </summary>
        public void Click(string strObject, int iNode, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                Rect rel = (Rect)col[iNode].GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);

                oNative.MouseClick((int)rel.Left + x, (int)rel.Top + y);
            }
            catch (Exception ex)
            {
                String strMethod = "Click";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Click(strObject, iNode, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Right-clicks through oNative.MouseClickRight at an offset from the bounding-rectangle
        /// corner, computed as in Click(string, int, int).
        /// </summary>
        public void ClickRight(string strObject, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                Rect rel = (Rect)ae.GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);

                oNative.MouseClickRight((int)rel.Left + x, (int)rel.Top + y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRight";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRight(strObject, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Right-click at a corner offset on the iNode-th focusable element.
        /// </summary>
        public void ClickRight(string strObject, int iNode, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                Rect rel = (Rect)col[iNode].GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);

                oNative.MouseClickRight((int)rel.Left + x, (int)rel.Top + y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRight";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRight(strObject, iNode, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Right-clicks the element's clickable point with the same truncation as Click(string); no
        /// focus is set first.
        /// </summary>
        public void ClickRight(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                System.Windows.Point targetPoint;
                targetPoint = ae.GetClickablePoint();

                oNative.MouseClickRight((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRight";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRight(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Right-clicks the clickable point of the iNode-th focusable element.
        /// </summary>
        public void ClickRight(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                System.Windows.Point targetPoint;
                targetPoint = col[iNode].GetClickablePoint();

                oNative.MouseClickRight((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRight";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRight(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Sets keyboard focus before reading the clickable point and clicking, so an element that
        /// refuses focus fails before any click is sent.
        /// </summary>
        public void ClickWithFocus(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // Focus comes first. If it succeeds but the element has no clickable point, the
                // element stays focused even though no click happens.
                ae.SetFocus();
                System.Windows.Point targetPoint;
                targetPoint = ae.GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickWithFocus(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Focus and then click on the iNode-th focusable element; the same collection entry is
        /// used for both calls.
        /// </summary>
        public void ClickWithFocus(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                col[iNode].SetFocus();
                System.Windows.Point targetPoint;
                targetPoint = col[iNode].GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickWithFocus(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Here x and y offset the clickable point, not the bounding-rectangle corner used by
        /// ClickWithFocus(string, int, int). A clickable point at (300, 120) with x 5 and y -10
        /// gives a click at (305, 110).
        /// </summary>
        public void ClickWithFocus(string strObject, int iNode, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                col[iNode].SetFocus();

                System.Windows.Point targetPoint;
                targetPoint = col[iNode].GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X + x, (int)targetPoint.Y + y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickWithFocus(strObject, iNode, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Focuses the element, then clicks at an offset from its bounding-rectangle corner, as
        /// Click(string, int, int) does but with focus first.
        /// </summary>
        public void ClickWithFocus(string strObject, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                ae.SetFocus();

                // The rectangle is read after focusing, so it gives the element's position once
                // focus has been set.
                Rect rel = (Rect)ae.GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);

                oNative.MouseClick((int)rel.Left + x, (int)rel.Top + y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickWithFocus(strObject, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Right-click with focus on the iNode-th focusable element, offset from its clickable
        /// point as in ClickWithFocus(string, int, int, int).
        /// </summary>
        public void ClickRightWithFocus(string strObject, int iNode, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                col[iNode].SetFocus();

                System.Windows.Point targetPoint;
                targetPoint = col[iNode].GetClickablePoint();

                oNative.MouseClickRight((int)targetPoint.X + x, (int)targetPoint.Y + y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRightWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRightWithFocus(strObject, iNode, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Right-click with focus on the clickable point of the iNode-th focusable element, with no
        /// offset.
        /// </summary>
        public void ClickRightWithFocus(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                col[iNode].SetFocus();

                System.Windows.Point targetPoint;
                targetPoint = col[iNode].GetClickablePoint();

                oNative.MouseClickRight((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRightWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRightWithFocus(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Focuses and right-clicks at an offset from the bounding-rectangle corner.
        /// </summary>
        public void ClickRightWithFocus(string strObject, int x, int y)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                ae.SetFocus();

                Rect rel = (Rect)ae.GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);
                oNative.MouseClickRight((int)rel.Left + x, (int)rel.Top + y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRightWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRightWithFocus(strObject, x, y);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Focuses and right-clicks the element's clickable point.
        /// </summary>
        public void ClickRightWithFocus(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                ae.SetFocus();
                System.Windows.Point targetPoint;
                targetPoint = ae.GetClickablePoint();

                oNative.MouseClickRight((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "ClickRightWithFocus";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ClickRightWithFocus(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Chooses a combo box entry by name. It invokes the first direct Button child to open the
        /// list, waits, finds the first subtree element whose Name equals item, selects it through
        /// SelectionItemPattern, focuses it and then clicks its clickable point, so the entry is
        /// chosen both by pattern and by mouse.
        /// </summary>
        public void SelectFromDropDown(string strObject, string item)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // FindFirst returns null when no direct child is a Button, and the next line then
                // fails into the handler, so a combo box without such a child cannot be used here.
                AutomationElement expCollapseBtn = ae.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button));
                InvokePattern invpat = (InvokePattern)expCollapseBtn.GetCurrentPattern(InvokePattern.Pattern);

                invpat.Invoke();
                // This 20 ms pause is the only wait between opening the list and searching it.
                System.Threading.Thread.Sleep(20);

                //Now Access the DropDown List
                AutomationElement subItem = ae.FindFirst(TreeScope.Subtree, new PropertyCondition(AutomationElement.NameProperty, item));
                // The name match from the line above is exact and case-sensitive. No match leaves
                // subItem null, and the pattern call fails into the handler.
                SelectionItemPattern selectPattern = (SelectionItemPattern)subItem.GetCurrentPattern(SelectionItemPattern.Pattern);
                selectPattern.Select();
                subItem.SetFocus();

                System.Windows.Point targetPoint;
                targetPoint = subItem.GetClickablePoint();

                // The click comes after the pattern selection and the focus, so the list also
                // receives a mouse click on the item.
                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "SelectFromDropDown";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectFromDropDown(strObject, item);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Same steps as SelectFromDropDown(string, string), applied to the iNode-th focusable
        /// element of the found element's subtree. That element must itself contain the Button
        /// child and the named entry.
        /// </summary>
        public void SelectFromDropDown(string strObject, int iNode, string item)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Childae = col[iNode];
                AutomationElement expCollapseBtn = Childae.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button));
                InvokePattern invpat = (InvokePattern)expCollapseBtn.GetCurrentPattern(InvokePattern.Pattern);

                invpat.Invoke();
                System.Threading.Thread.Sleep(20);

                //Now Access the DropDown List
                AutomationElement subItem = Childae.FindFirst(TreeScope.Subtree, new PropertyCondition(AutomationElement.NameProperty, item));
                SelectionItemPattern selectPattern = (SelectionItemPattern)subItem.GetCurrentPattern(SelectionItemPattern.Pattern);
                selectPattern.Select();
                subItem.SetFocus();

                System.Windows.Point targetPoint;
                targetPoint = subItem.GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "SelectFromDropDown";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectFromDropDown(strObject, iNode, item);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Chooses a combo box entry by position. After the list is opened, item indexes the
        /// ListItem elements of the subtree in the order FindAll returns them, and that entry is
        /// only clicked, with no SelectionItemPattern or focus. Item 0 is the first list item
        /// found.
        /// </summary>
        public void SelectFromDropDown(string strObject, int item)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElement expCollapseBtn = ae.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button));
                InvokePattern invpat = (InvokePattern)expCollapseBtn.GetCurrentPattern(InvokePattern.Pattern);

                invpat.Invoke();
                System.Threading.Thread.Sleep(20);

                //Now Access the DropDown List
                AutomationElementCollection children = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
                System.Windows.Point targetPoint;
                // An item at or past the number of list items throws into the handler, and so does
                // any item when no list items are found.
                targetPoint = children[item].GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "SelectFromDropDown";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectFromDropDown(strObject, item);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Position-based choice on the iNode-th focusable element, as in
        /// SelectFromDropDown(string, int).
        /// </summary>
        public void SelectFromDropDown(string strObject, int iNode, int item)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Childae = col[iNode];
                AutomationElement expCollapseBtn = Childae.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button));
                InvokePattern invpat = (InvokePattern)expCollapseBtn.GetCurrentPattern(InvokePattern.Pattern);

                invpat.Invoke();
                System.Threading.Thread.Sleep(20);

                //Now Access the DropDown List
                AutomationElementCollection children = Childae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
                System.Windows.Point targetPoint;
                targetPoint = children[item].GetClickablePoint();

                oNative.MouseClick((int)targetPoint.X, (int)targetPoint.Y);
            }
            catch (Exception ex)
            {
                String strMethod = "SelectFromDropDown";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectFromDropDown(strObject, iNode, item);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Expands through ExpandCollapsePattern. A control in the leaf-node state, or one without
        /// the pattern, throws into the handler.
        /// </summary>
        public void Expand(string strObject)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                ExpandCollapsePattern expColPat = (ExpandCollapsePattern)ae.GetCurrentPattern(ExpandCollapsePattern.Pattern);

                expColPat.Expand();
            }
            catch (Exception ex)
            {
                String strMethod = "Expand";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Expand(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Expands the iNode-th focusable element of the subtree.
        /// </summary>
        public void Expand(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Childae = col[iNode];
                ExpandCollapsePattern expColPat = (ExpandCollapsePattern)Childae.GetCurrentPattern(ExpandCollapsePattern.Pattern);

                expColPat.Expand();
            }
            catch (Exception ex)
            {
                String strMethod = "Expand";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Expand(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Collapses through ExpandCollapsePattern, with the lookup and the cast in one expression;
        /// a failure in either reaches the same handler.
        /// </summary>
        public void Collapse(string strObject)
        {
            try
            {
                ExpandCollapsePattern expColPat = (ExpandCollapsePattern)getElement(strObject).GetCurrentPattern(ExpandCollapsePattern.Pattern);
                expColPat.Collapse();
            }
            catch (Exception ex)
            {
                String strMethod = "Collapse";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Collapse(strObject);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Collapses the iNode-th focusable element.
        /// </summary>
        public void Collapse(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Childae = col[iNode];
                ExpandCollapsePattern expColPat = (ExpandCollapsePattern)Childae.GetCurrentPattern(ExpandCollapsePattern.Pattern);

                expColPat.Collapse();
            }
            catch (Exception ex)
            {
                String strMethod = "Collapse";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Collapse(strObject, iNode);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Writes one grid cell. Among the direct children, only those whose Name contains "Row"
        /// count as rows, numbered from 0 in FindAll order, so header or scroll-bar children are
        /// skipped. With children named "Header", "Row 0" and "Row 1", row 1 is "Row 1" and Col 2
        /// is that row's third direct child.
        /// </summary>
        public void SetCellData(string strObject, int row, int Col, string Value)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // Rows are searched among direct children only, so a grid that nests its rows
                // inside another element finds none.
                AutomationElementCollection ItemChilds = ae.FindAll(TreeScope.Children, Condition.TrueCondition);
                AutomationElementCollection Cols = null;
                int rowCount = 0;

                foreach (AutomationElement obj in ItemChilds)
                {
                    // Contains is case-sensitive, so a child named "row 3" is not counted, while
                    // any name that merely includes "Row", such as "Top Row", is counted.
                    if (obj.Current.Name.ToString().Contains("Row"))
                    {
                        if (row == rowCount)
                        {
                            Cols = obj.FindAll(TreeScope.Children, Condition.TrueCondition);
                            // The write goes through SetValuebyPattern, so a read-only or
                            // unsupported cell reaches the error handler below.
                            SetValuebyPattern(Cols[Col], Value);
                            // Only the first row that reaches the count is written, and the method
                            // returns at once.
                            return;
                        }

                        // The counter advances only for row children, so non-row children between
                        // rows do not shift the numbering.
                        rowCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "SetCellData";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SetCellData(strObject, row, Col, Value);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Reads one grid cell's ValuePattern value, finding the row and column exactly as
        /// SetCellData does, and returns "" when anything fails.
        /// </summary>
        public string GetCellData(string strObject, int row, int Col)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElementCollection ItemChilds = ae.FindAll(TreeScope.Children, Condition.TrueCondition);
                AutomationElementCollection Cols = null;
                ValuePattern val = null;
                int rowCount = 0;

                foreach (AutomationElement obj in ItemChilds)
                {
                    if (obj.Current.Name.ToString().Contains("Row"))
                    {
                        if (row == rowCount)
                        {
                            Cols = obj.FindAll(TreeScope.Children, Condition.TrueCondition);
                            // GetCurrentPattern throws for a cell without ValuePattern, and the
                            // handler turns that into "".
                            val = Cols[Col].GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
                            return val.Current.Value.ToString();
                        }

                        rowCount++;
                    }
                }

                return val.Current.Value.ToString();
            }
            catch (Exception ex)
            {
                String strMethod = "GetCellData";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            return GetCellData(strObject, row, Col);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    // An empty result here can mean a failure or an empty cell; only the error log
                    // tells them apart.
                    return "";
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// Cell write inside the iNode-th focusable element, which must itself hold the Row
        /// children. Rows and columns are counted as in SetCellData(string, int, int, string).
        /// </summary>
        public void SetCellData(string strObject, int iNode, int row, int Col, string Value)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Childae = col[iNode];

                AutomationElementCollection ItemChilds = Childae.FindAll(TreeScope.Children, Condition.TrueCondition);
                AutomationElementCollection Cols = null;
                int rowCount = 0;

                foreach (AutomationElement obj in ItemChilds)
                {
                    if (obj.Current.Name.ToString().Contains("Row"))
                    {
                        if (row == rowCount)
                        {
                            Cols = obj.FindAll(TreeScope.Children, Condition.TrueCondition);
                            SetValuebyPattern(Cols[Col], Value);
                            return;
                        }

                        rowCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "SetCellData";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SetCellData(strObject, iNode, row, Col, Value);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Cell read inside the iNode-th focusable element, with the same row and column counting.
        /// </summary>
        public string GetCellData(string strObject, int iNode, int row, int Col)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Childae = col[iNode];

                AutomationElementCollection ItemChilds = Childae.FindAll(TreeScope.Children, Condition.TrueCondition);
                AutomationElementCollection Cols = null;
                ValuePattern val = null;
                int rowCount = 0;

                foreach (AutomationElement obj in ItemChilds)
                {
                    if (obj.Current.Name.ToString().Contains("Row"))
                    {
                        if (row == rowCount)
                        {
                            Cols = obj.FindAll(TreeScope.Children, Condition.TrueCondition);
                            val = Cols[Col].GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
                            return val.Current.Value.ToString();
                        }

                        rowCount++;
                    }
                }

                return val.Current.Value.ToString();
            }
            catch (Exception ex)
            {
                String strMethod = "GetCellData";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            return GetCellData(strObject, iNode, row, Col);
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }

                    return "";
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                    return "";
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus to a tree node chosen by position; no ExpandCollapse or
        /// SelectionItem pattern is used. index counts the focusable subtree from 0, and the +1
        /// steps over colRoot[0], which is the tree element itself whenever the tree is focusable.
        /// </summary>
        public void SelectTreeNode(string strObject, int index)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection colRoot = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                // Only nodes present in the UI Automation tree at call time are counted, so
                // expanding or collapsing a branch can change which node a given index names.
                colRoot[index + 1].SetFocus();
            }
            catch (Exception ex)
            {
                String strMethod = "SelectTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectTreeNode(strObject, index);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Focuses a tree node found by a path of names separated by ";". The walk starts at the
        /// element's focusable direct children, and each name is compared with Name at the current
        /// level. A match that is not the last name descends into that node's focusable children.
        /// For "Files;Reports" the walk finds Files at the top level, then Reports among its
        /// children, and focuses Reports.
        /// </summary>
        public void SelectTreeNode(string strObject, string sVal1)
        {
            try
            {
                AutomationElement Exp = getElement(strObject);
                AutomationElementCollection colRootSearch = Exp.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElementCollection colRoot = null;
                int Index1 = -1;
                int Index2 = 0;
                // Split keeps empty entries, so a trailing ";" adds an empty last name that only a
                // node with an empty Name can match.
                string[] Arrval = sVal1.Split(new string[] { ";" }, StringSplitOptions.None);
                bool bFound = false;

                for (int i = 0; i < Arrval.Length; i++)
                {
                    string val = Arrval[i];
                    bFound = false;
                    for (int j = 0; j < colRootSearch.Count; j++)
                    {
                        Index1 = Index1 + 1;
                        // The comparison is ordinal and case-sensitive with no trimming, so "Files
                        // " with a trailing space does not match "Files".
                        if (colRootSearch[j].Current.Name.ToString() == val)
                        {
                            // The last name decides the target; earlier names only choose which
                            // level is searched next.
                            if (i == Arrval.Length - 1)
                            {
                                colRootSearch[j].SetFocus();
                                return;
                            }

                            // Only focusable children are followed, so a child that is not
                            // keyboard-focusable can neither be matched nor passed through.
                            colRoot = colRootSearch[j].FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            colRootSearch = colRoot;
                            Index2 = j;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "SelectTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectTreeNode(strObject, sVal1);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// The tree is the focusable descendant at iNode. index is then counted inside it, with the
        /// tree itself skipped by the +1, and that node is focused.
        /// </summary>
        public void SelectTreeNode(string strObject, int iNode, int index)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                // An index past the tree's focusable nodes makes this indexer throw before
                // SetFocus, and the handler below reports it.
                AutomationElement Exp = col[iNode].FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true))[index + 1];

                Exp.SetFocus();
            }
            catch (Exception ex)
            {
                String strMethod = "SelectTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectTreeNode(strObject, iNode, index);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Name-path focus as in SelectTreeNode(string, string), starting from the children of the
        /// iNod-th focusable element.
        /// </summary>
        public void SelectTreeNode(string strObject, int iNod, string sVal1)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElement Exp = col[iNod];
                AutomationElementCollection colRootSearch = Exp.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElementCollection colRoot = null;
                int Index1 = -1;
                int Index2 = 0;
                string[] Arrval = sVal1.Split(new string[] { ";" }, StringSplitOptions.None);
                bool bFound = false;

                for (int i = 0; i < Arrval.Length; i++)
                {
                    string val = Arrval[i];
                    bFound = false;
                    for (int j = 0; j < colRootSearch.Count; j++)
                    {
                        Index1 = Index1 + 1;
                        if (colRootSearch[j].Current.Name.ToString() == val)
                        {
                            if (i == Arrval.Length - 1)
                            {
                                colRootSearch[j].SetFocus();
                                return;
                            }

                            colRoot = colRootSearch[j].FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            colRootSearch = colRoot;
                            Index2 = j;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "SelectTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            SelectTreeNode(strObject, iNod, sVal1);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Expands a tree node chosen by position, counted as in SelectTreeNode(string, int). The
        /// node is not focused or selected.
        /// </summary>
        public void ExpandTreeNode(string strObject, int index)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection colRoot = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                // GetCurrentPattern throws when the node has no ExpandCollapsePattern, and Expand
                // throws for a leaf node; both reach the handler.
                ExpandCollapsePattern expandCollapsePattern = (ExpandCollapsePattern)colRoot[index + 1].GetCurrentPattern(ExpandCollapsePattern.Pattern);

                // If the expand brings new child nodes into the focusable subtree, later
                // index-based calls on this tree count them too.
                expandCollapsePattern.Expand();
            }
            catch (Exception ex)
            {
                String strMethod = "ExpandTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ExpandTreeNode(strObject, index);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Expands the node named by a ";"-separated path, walked as in SelectTreeNode(string,
        /// string). Only the last node is expanded, so the earlier ones must already expose their
        /// children.
        /// </summary>
        public void ExpandTreeNode(string strObject, string sVal1)
        {
            try
            {
                AutomationElement Exp = getElement(strObject);
                AutomationElementCollection colRootSearch = Exp.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElementCollection colRoot = null;
                int Index1 = -1;
                int Index2 = 0;
                string[] Arrval = sVal1.Split(new string[] { ";" }, StringSplitOptions.None);
                bool bFound = false;

                for (int i = 0; i < Arrval.Length; i++)
                {
                    string val = Arrval[i];
                    bFound = false;
                    for (int j = 0; j < colRootSearch.Count; j++)
                    {
                        Index1 = Index1 + 1;
                        if (colRootSearch[j].Current.Name.ToString() == val)
                        {
                            if (i == Arrval.Length - 1)
                            {
                                // The target's pattern is fetched only once the whole path has
                                // matched, so a missing ExpandCollapsePattern fails here rather
                                // than during the walk.
                                ExpandCollapsePattern expandCollapsePattern1 = (ExpandCollapsePattern)colRootSearch[j].GetCurrentPattern(ExpandCollapsePattern.Pattern);
                                expandCollapsePattern1.Expand();
                                return;
                            }

                            colRoot = colRootSearch[j].FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            colRootSearch = colRoot;
                            Index2 = j;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "ExpandTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ExpandTreeNode(strObject, sVal1);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Positional expand inside the iNod-th focusable element, with index counted in that
        /// element's own focusable subtree after the +1.
        /// </summary>
        public void ExpandTreeNode(string strObject, int iNod, int index)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ae = col[iNod];
                AutomationElementCollection colRoot = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ExpandCollapsePattern expandCollapsePattern = (ExpandCollapsePattern)colRoot[index + 1].GetCurrentPattern(ExpandCollapsePattern.Pattern);

                expandCollapsePattern.Expand();
            }
            catch (Exception ex)
            {
                String strMethod = "ExpandTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ExpandTreeNode(strObject, iNod, index);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Name-path expand starting from the children of the iNod-th focusable element.
        /// </summary>
        public void ExpandTreeNode(string strObject, int iNod, string sVal1)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ae = col[iNod];
                AutomationElementCollection colRootSearch = ae.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElementCollection colRoot = null;
                int Index1 = -1;
                int Index2 = 0;
                string[] Arrval = sVal1.Split(new string[] { ";" }, StringSplitOptions.None);
                bool bFound = false;

                for (int i = 0; i < Arrval.Length; i++)
                {
                    string val = Arrval[i];
                    bFound = false;
                    for (int j = 0; j < colRootSearch.Count; j++)
                    {
                        Index1 = Index1 + 1;
                        if (colRootSearch[j].Current.Name.ToString() == val)
                        {
                            if (i == Arrval.Length - 1)
                            {
                                ExpandCollapsePattern expandCollapsePattern1 = (ExpandCollapsePattern)colRootSearch[j].GetCurrentPattern(ExpandCollapsePattern.Pattern);
                                expandCollapsePattern1.Expand();
                                return;
                            }

                            colRoot = colRootSearch[j].FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            colRootSearch = colRoot;
                            Index2 = j;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "ExpandTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            ExpandTreeNode(strObject, iNod, sVal1);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Collapses a node chosen by position, counted as in SelectTreeNode(string, int).
        /// </summary>
        public void CollapseTreeNode(string strObject, int index)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection colRoot = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ExpandCollapsePattern expandCollapsePattern = (ExpandCollapsePattern)colRoot[index + 1].GetCurrentPattern(ExpandCollapsePattern.Pattern);

                // Collapsing a node that is a leaf is left to the pattern, and any exception the
                // pattern raises goes to the handler.
                expandCollapsePattern.Collapse();
            }
            catch (Exception ex)
            {
                String strMethod = "CollapseTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            CollapseTreeNode(strObject, index);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Collapses the node named by a ";"-separated path, walked as in SelectTreeNode(string,
        /// string).
        /// </summary>
        public void CollapseTreeNode(string strObject, string sVal1)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection colRootSearch = ae.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElementCollection colRoot = null;
                int Index1 = -1;
                int Index2 = 0;
                string[] Arrval = sVal1.Split(new string[] { ";" }, StringSplitOptions.None);
                bool bFound = false;

                for (int i = 0; i < Arrval.Length; i++)
                {
                    string val = Arrval[i];
                    bFound = false;
                    for (int j = 0; j < colRootSearch.Count; j++)
                    {
                        Index1 = Index1 + 1;
                        if (colRootSearch[j].Current.Name.ToString() == val)
                        {
                            if (i == Arrval.Length - 1)
                            {
                                // As with expand, only the final node's pattern is used; the nodes
                                // above it are left as they are.
                                ExpandCollapsePattern expandCollapsePattern1 = (ExpandCollapsePattern)colRootSearch[j].GetCurrentPattern(ExpandCollapsePattern.Pattern);
                                expandCollapsePattern1.Collapse();
                                return;
                            }

                            colRoot = colRootSearch[j].FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            colRootSearch = colRoot;
                            Index2 = j;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "CollapseTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            CollapseTreeNode(strObject, sVal1);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                {
                    rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Positional collapse inside the iNod-th focusable element.
        /// </summary>
        public void CollapseTreeNode(string strObject, int iNod, int index)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ae = col[iNod];
                AutomationElementCollection colRoot = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ExpandCollapsePattern expandCollapsePattern = (ExpandCollapsePattern)colRoot[index + 1].GetCurrentPattern(ExpandCollapsePattern.Pattern);

                expandCollapsePattern.Collapse();
            }
            catch (Exception ex)
            {
                String strMethod = "CollapseTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            CollapseTreeNode(strObject, iNod, index);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Name-path collapse starting from the children of the iNod-th focusable element.
        /// </summary>
        public void CollapseTreeNode(string strObject, int iNod, string sVal1)
        {
            try
            {
                AutomationElement ae = getElement(strObject);

                //Get All the Children
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                ae = col[iNod];
                AutomationElementCollection colRootSearch = ae.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                AutomationElementCollection colRoot = null;
                int Index1 = -1;
                int Index2 = 0;
                string[] Arrval = sVal1.Split(new string[] { ";" }, StringSplitOptions.None);
                bool bFound = false;

                for (int i = 0; i < Arrval.Length; i++)
                {
                    string val = Arrval[i];
                    bFound = false;
                    for (int j = 0; j < colRootSearch.Count; j++)
                    {
                        Index1 = Index1 + 1;
                        if (colRootSearch[j].Current.Name.ToString() == val)
                        {
                            if (i == Arrval.Length - 1)
                            {
                                ExpandCollapsePattern expandCollapsePattern1 = (ExpandCollapsePattern)colRootSearch[j].GetCurrentPattern(ExpandCollapsePattern.Pattern);
                                expandCollapsePattern1.Collapse();
                                return;
                            }

                            colRoot = colRootSearch[j].FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            colRootSearch = colRoot;
                            Index2 = j;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String strMethod = "CollapseTreeNode";

                if (ExtremeTest.bShowErrorPopup)
                {
                    var ret = MessageBox.Show(new Form() { TopMost = true }, ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            rp.ActionError(strMethod, rp.StackTrace());
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            rp.ActionError(strMethod, rp.StackTrace());
                            CollapseTreeNode(strObject, iNod, sVal1);
                            break;
                        case "Ignore":
                            rp.ActionError(strMethod, rp.StackTrace());
                            break;
                    }
                }
                else
                { rp.ActionError(strMethod, rp.StackTrace());
                }
            }
        }

        /// <summary>
        /// Returns lookups to the desktop root; searchStrategy is left unchanged.
        /// </summary>
        public void ResetRoot()
        {
            RootElem = null;
        }

        /// <summary>
        /// Resolves the locator with bSupress true, so a miss sets RootElem to null without a
        /// dialog, and later lookups then start from the desktop root. The locator is itself
        /// searched from the current RootElem, so a second SetRoot without ResetRoot searches
        /// inside the first root.
        /// </summary>
        public void SetRoot(string strObject)
        {
            RootElem = getElement(strObject,true);
        }

        /// <summary>
        /// Makes the window with this handle the search root. The long is cast to IntPtr, and any
        /// exception from FromHandle reaches the caller because nothing here handles it.
        /// </summary>
        public void SetRoot(long hwnd)
        {
            RootElem = AutomationElement.FromHandle((IntPtr)hwnd);
        }

        /// <summary>
        /// Limits OBJECT steps to direct children, so matches below the first level are not found;
        /// control-type steps still search the whole subtree.
        /// </summary>
        public void SearchElementByChildren()
        {
            searchStrategy = TreeScope.Children;
        }

        /// <summary>
        /// Restores the starting whole-subtree scope for OBJECT steps.
        /// </summary>
        public void SearchElementBySubtree()
        {
            searchStrategy = TreeScope.Subtree;
        }

        /// <summary>
        /// Match evaluator used by getformattedstring. The matched text starts with the comma and
        /// ends with the property name, and only that comma is replaced by the separator that
        /// getElement and getElements split on, so ",Name" becomes "^^??jasName" with the name's
        /// case kept.
        /// </summary>
        public string ReplaceCC(System.Text.RegularExpressions.Match m)
        {
            return m.ToString().Replace(",", "^^??jas");
        }

        /// <summary>
        /// Turns a user locator into the internal form by replacing each comma that directly
        /// precedes a known property name. Commas inside values stay, so "Button,NAME::Save,
        /// Close,INDEX::1" becomes "Button^^??jasNAME::Save, Close^^??jasINDEX::1". The separator
        /// written by ReplaceCC must stay identical to the one that getElement and getElements
        /// split on.
        /// </summary>
        public string getformattedstring(string str)
        {
            // Matching ignores case and has no word boundary after the name, so a comma followed
            // by any word that starts with a listed name, such as ",Names", also becomes a
            // separator. The list has to stay in step with getProp, plus INDEX, which the lookups
            // read themselves.
            string searchText = @",(ACCELERATORKEY|ACCESSKEY|AUTOMATIONID|CONTROLTYPE|BOUNDINGRECTANGLE|CLASSNAME|CLICKABLEPOINT|CULTURE|FRAMEWORKID|HASKEYBOARDFOCUS|HELPTEXT|ISCONTENTELEMENT|ISCONTROLELEMENT|ISDOCKPATTERNAVAILABLE|ISENABLED|ISEXPANDCOLLAPSEPATTERNAVAILABLE|ISGRIDITEMPATTERNAVAILABLE|ISGRIDPATTERNAVAILABLE|ISINVOKEPATTERNAVAILABLE|ISITEMCONTAINERPATTERNAVAILABLE|ISKEYBOARDFOCUSABLE|ISMULTIPLEVIEWPATTERNAVAILABLE|ISOFFSCREEN|ISPASSWORD|ISRANGEVALUEPATTERNAVAILABLE|ISREQUIREDFORFORM|ISSCROLLITEMPATTERNAVAILABLE|ISSCROLLPATTERNAVAILABLE|ISSELECTIONITEMPATTERNAVAILABLE|ISSELECTIONPATTERNAVAILABLE|ISSYNCHRONIZEDINPUTPATTERNAVAILABLE|ISTABLEITEMPATTERNAVAILABLE|ISTABLEPATTERNAVAILABLE|ISTEXTPATTERNAVAILABLE|ISTOGGLEPATTERNAVAILABLE|ISTRANSFORMPATTERNAVAILABLE|ISVALUEPATTERNAVAILABLE|ISVIRTUALIZEDITEMPATTERNAVAILABLE|ISWINDOWPATTERNAVAILABLE|ITEMSTATUS|ITEMTYPE|LABELEDBY|LOCALIZEDCONTROLTYPE|NAME|NATIVEWINDOWHANDLE|HWND|ORIENTATION|PROCESSID|RUNTIMEID|INDEX)";
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(searchText, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.MatchEvaluator me = new System.Text.RegularExpressions.MatchEvaluator(ReplaceCC);
            return r.Replace(str, me);            
        }

        /// <summary>
        /// Brings ExtremeTest.ft to the front.
        /// </summary>
        public void hl(int iline)
        {
            ExtremeTest.ft.BringToFront();
        }

        /// <summary>
        /// Resolves with errors suppressed, so a locator that matches nothing comes back as null,
        /// and the caller's own handler reports the null-reference failure that follows. The dialog
        /// below appears only for exceptions that leave getElement(string, bool), such as one from
        /// oRep.GetObjects or a null strObject, since those run before that method's try.
        /// </summary>
        public AutomationElement getElement(string strObject)
        {
            try
            {
                return getElement(strObject, true);
            }
            catch (Exception ex)
            {
                // The trace text is reshaped before display: the part after a fixed character
                // offset is split on ":" and its first piece is parsed as a whole number.
                string stackTrace = rp.StackTrace();
                int index = stackTrace.IndexOf(":");
                string[] sarr = stackTrace.Substring(49).Split(new string[] { ":" }, StringSplitOptions.None);
           
                string lineNumber = sarr[0];
                // A trace too short for that offset, or one whose first piece is not a number,
                // throws from inside this catch, and that exception leaves getElement unhandled.
                int linenum = Int32.Parse(lineNumber);
                // Integer division rounds down: a parsed 9 gives 5, and a parsed 10 also gives 5.
                int newlinenum = (linenum + 1) / 2;


                // Only the form "]:9:" is rewritten, here to "]:   <Line> 5:"; other occurrences
                // of the number are left alone.
                stackTrace = stackTrace.Replace("]:" + linenum.ToString() + ":", "]:   <Line> " + newlinenum.ToString() + ":");

                // This dialog is owned by ExtremeTest.mnForm and ignores bShowErrorPopup, and none
                // of its branches writes to rp.ActionError.
                var ret = System.Windows.Forms.MessageBox.Show(ExtremeTest.mnForm, ex.Message + " | " + stackTrace, "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                switch (ret.ToString())
                {
                    case "Abort":
                        Script.engine.Interrupt();
                        break;
                    case "Retry":
                        // Retry resolves the same locator again through this method, so a repeated
                        // failure opens the dialog again.
                        return getElement(strObject);
                       
                    case "Ignore":
                        // Ignore returns null, so the caller's next use of the element fails into
                        // its own handler.
                        return null;
                       
                }
                return null;
            }
        }

        /// <summary>
        /// Resolves one OBJECT step below elem1. The step's PROPERTY::value entries are ANDed into
        /// one UI Automation condition and searched with searchStrategy, and INDEX::n takes the
        /// n-th result, or the first when absent. For
        /// "OBJECT^^??jasAUTOMATIONID::ok^^??jasINDEX::1" the condition is AutomationId equals
        /// "ok", and the second match is returned.
        /// </summary>
        public AutomationElement getElements(AutomationElement elem1, string strObject, bool bSupress)
        {
            try
            {
                AndCondition cond = null;
                PropertyCondition propCon1 = null;
                PropertyCondition propCon = null;
                AutomationElement nextElem = null;
                AutomationElement elem = null;
                AutomationElementCollection elemCol = null;
                string propType = null;
                string propValue = null;
                elem = elem1;

                // getElement passes one step at a time, which holds no ">==>", so this loop runs
                // once in that use. Given several steps, each would be searched below the previous
                // result.
                string[] arrObjs = strObject.Split(new string[] { ">==>" }, StringSplitOptions.None);
                for (int i = 0; i < arrObjs.Length; i++)
                {
                    string strObj2 = arrObjs[i];
                    // The entries arrive already separated by getformattedstring's separator, so
                    // the first entry is the OBJECT keyword.
                    string[] arrProps = strObj2.Split(new string[] { "^^??jas" }, StringSplitOptions.None);
                    propCon1 = null;
                    propCon = null;
                    cond = null;
                    int index = 0;

                    for (int j = 0; j < arrProps.Length; j++)
                    {
                        string str_obj2 = arrProps[j];
                        // The keyword adds nothing to the condition.
                        if (str_obj2.ToUpper() == "OBJECT")
                        {
                        }
                        else
                        {
                            // Each entry must read PROPERTY::value. An entry without "::" leaves
                            // strObj3 with a single element, and reading strObj3[1] throws into
                            // the catch.
                            string[] strObj3 = str_obj2.Split(new string[] { "::" }, StringSplitOptions.None);
                            propType = strObj3[0];
                            propValue = strObj3[1];
                            // The test is Contains, not equality, so LOCALIZEDCONTROLTYPE is
                            // skipped here along with CONTROLTYPE, and neither adds to the
                            // condition.
                            if (propType.ToUpper().Contains("CONTROLTYPE"))
                            {
                            }
                            else if (propType.ToUpper().Contains("HWND"))
                            {
                                // getProp maps HWND to the native window handle property. The
                                // value is read as a decimal Int32, so a value in any other form
                                // throws into the catch.
                                propCon1 = new PropertyCondition(getProp(propType.ToUpper()), (IntPtr)Int32.Parse(propValue));
                                // The handle is ANDed with a plain property that came before it,
                                // or wrapped around the conditions built so far. A handle that
                                // comes first waits for the next plain property to join it.
                                if ((propCon1 != null) && (propCon != null) && (cond == null))
                                {
                                    cond = new AndCondition(propCon1, propCon);
                                }
                                else if (cond != null)
                                {
                                    cond = new AndCondition(propCon1, cond);
                                }
                            }
                            else if (propType.ToUpper() == "INDEX")
                            {
                                // Only the last INDEX entry of the step is kept.
                                index = Int32.Parse(propValue);
                            }
                            else
                            {
                                // Each new plain property replaces propCon and is joined to the
                                // handle condition, to the conditions so far, or to the plain
                                // property before it, so every property takes part in the search.
                                PropertyCondition propPrev = propCon;
                                propCon = new PropertyCondition(getProp(propType.ToUpper()), propValue);
                                if ((propCon != null) && (propCon1 != null) && (cond == null))
                                {
                                    cond = new AndCondition(propCon1, propCon);
                                }
                                else if (cond != null)
                                {
                                    cond = new AndCondition(propCon, cond);
                                }
                                else if (propPrev != null)
                                {
                                    cond = new AndCondition(propPrev, propCon);
                                }
                            }
                        }
                    }

                    // The condition used is the combined AND when one exists, else the handle
                    // alone, else the single plain property. nextElem is still null only for the
                    // first step, so that step searches from elem1.
                    if (nextElem == null)
                    {
                        if (cond != null)
                        {
                            elemCol = elem.FindAll(searchStrategy, cond);
                            // An index at or past the number of matches throws, and the catch then
                            // returns null or opens the dialog.
                            nextElem = elemCol[index];
                        }
                        else if (propCon1 != null)
                        {
                            elemCol = elem.FindAll(searchStrategy, propCon1);
                            nextElem = elemCol[index];
                        }
                        else
                        {
                            elemCol = elem.FindAll(searchStrategy, propCon);
                            nextElem = elemCol[index];
                        }
                    }
                    else
                    {
                        // Later steps search below the element picked by the step before, with the
                        // same order of conditions.
                        if (cond != null)
                        {
                            elemCol = nextElem.FindAll(searchStrategy, cond);
                            nextElem = elemCol[index];
                        }
                        else if (propCon1 != null)
                        {
                            elemCol = nextElem.FindAll(searchStrategy, propCon1);
                            nextElem = elemCol[index];
                        }
                        else
                        {
                            elemCol = nextElem.FindAll(searchStrategy, propCon);
                            nextElem = elemCol[index];
                        }
                    }
                }

                return nextElem;
            }
            catch (Exception ex)
            {
                // With bSupress the caller sees only null, and nothing is logged.
                if (bSupress)
                {
                    return null;
                }
                else
                {
                    // This dialog has no owner form, ignores bShowErrorPopup and writes no error
                    // row.
                    var ret = MessageBox.Show(ex.Message + " | " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                    switch (ret.ToString())
                    {
                        case "Abort":
                            Script.engine.Interrupt();
                            break;
                        case "Retry":
                            return getElement(strObject, bSupress);
                        case "Ignore":
                            break;
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Central lookup behind every public action. Steps joined by "&gt;==&gt;" are resolved in
        /// turn, each searched below the previous result, starting from RootElem or the desktop
        /// root. A step is either a control type name, whose subtree matches are tested candidate
        /// by candidate against its properties, or OBJECT, which getElements turns into a single
        /// condition. With bSupress true every failure returns null silently; otherwise the failure
        /// is logged and, when popups are on, offered for Retry.
        /// </summary>
        public AutomationElement getElement(string strObject, bool bSupress)
        {
            // A string with no "::" holds no PROPERTY::value entry, so it is treated as a name and
            // replaced by the result of oRep.GetObjects. This runs before the try, so its
            // exceptions reach the caller even with bSupress true.
            if (strObject.Contains("::") == false)
            {
                strObject = oRep.GetObjects(strObject);
            }

            try
            {
                // Commas before known property names become the separator, as getformattedstring
                // describes.
                strObject = getformattedstring(strObject);

                AutomationElement nextElem = null;
                AutomationElement elem = null;
                AutomationElement nextReturnElem = null;
                AutomationElementCollection elemCol = null;
                string propType = null;
                string propValue = null;
                elemCol = null;
                // Every call starts again from the root; nothing from an earlier lookup is cached.
                elem = AutomationElement.RootElement;
                if (RootElem == null)
                {
                }
                else
                {
                    elem = RootElem;
                }

                // Example: "Window,NAME::Editor>==>Edit,INDEX::1" first takes the first Window
                // named Editor anywhere below the root, then the second Edit control inside it.
                string[] arrObjs = strObject.Split(new string[] { ">==>" }, StringSplitOptions.None);

                // These three values outlive each step, and the checks after the loop read them as
                // the last step left them.
                bool bSearch = true;
                int matchCount = -1;
                int reqIndex = -10;

                for (int i = 0; i < arrObjs.Length; i++)
                {
                    string strObj2 = arrObjs[i];
                    // The test runs on the upper-cased step, so "index::2" is recognised as well
                    // as "INDEX::2".
                    if (strObj2.ToUpper().Contains("INDEX::"))
                    {
                        string[] arIndx1 = strObj2.ToUpper().Split(new string[] { "INDEX::" }, StringSplitOptions.None);
                        // The whole number after "INDEX::" is read, up to the next separator. A
                        // step with no index asks for the first match, which is 0.
                        reqIndex = Int32.Parse(arIndx1[1].Split(new string[] { "^^??JAS" }, StringSplitOptions.None)[0]);
                    }
                    else
                    {
                        reqIndex = 0;
                    }

                    // Split uses the lower-case separator exactly as getformattedstring writes it.
                    // arrProps[0] is the control type name or OBJECT, and the rest are
                    // PROPERTY::value entries.
                    string[] arrProps = strObj2.Split(new string[] { "^^??jas" }, StringSplitOptions.None);

                    // Starting at -1 makes the first counted candidate 0, which matches INDEX
                    // numbering from 0.
                    matchCount = -1;
                    if (nextElem == null)
                    {
                        if (arrProps[0].ToUpper() != "OBJECT")
                        {
                            // Control-type steps always search the whole subtree, whatever
                            // searchStrategy says; getControl reads the type name
                            // case-insensitively.
                            elemCol = elem.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.ControlTypeProperty, getControl(arrProps[0])));
                        }
                        else
                        {
                            // getElements has already applied the step's index.
                            nextElem = getElements(elem, strObj2, bSupress);
                            // Setting matchCount to reqIndex lets the final check accept the step
                            // when an OBJECT step is the last one.
                            matchCount = reqIndex;
                            continue;
                        }
                    }
                    else
                    {
                        if (arrProps[0].ToUpper() != "OBJECT")
                        {
                            // Later control-type steps search below the element that the previous
                            // step picked.
                            elemCol = nextElem.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.ControlTypeProperty, getControl(arrProps[0])));
                        }
                        else
                        {
                            nextElem = getElements(nextElem, strObj2, bSupress);
                            matchCount = reqIndex;
                            continue;
                        }
                    }

                    // A step with only a type name has no INDEX either, so reqIndex is 0 and the
                    // first element of that type is taken. When no element of that type exists,
                    // the indexer throws into the catch.
                    if (arrProps.Length == 1)
                    {
                        matchCount++;
                        nextElem = elemCol[matchCount];
                    }
                    else
                    {
                        bool bMatchFound = false;
                        // Candidates are visited in the order FindAll returns them, and the loop
                        // stops at the first one whose running count equals reqIndex.
                        for (int f = 0; f < elemCol.Count; f++)
                        {
                            bSearch = true;
                            bMatchFound = false;
                            for (int j = 0; j < arrProps.Length - 1; j++)
                            {
                                string str_obj2 = arrProps[j + 1];
                                string[] strObj3 = str_obj2.Split(new string[] { "::" }, StringSplitOptions.None);
                                propType = strObj3[0];
                                propValue = strObj3[1];
                                // When INDEX is the only property, every candidate counts, so
                                // "Button,INDEX::2" takes the third button. When other properties
                                // are present, the INDEX entry is skipped here, and only
                                // candidates that match all the others count.
                                if (propType.ToUpper() == "INDEX")
                                {
                                    if (arrProps.Length == 2)
                                    {
                                        matchCount++;
                                    }
                                }
                                else
                                {
                                    // The live property value is compared as its ToString text, so
                                    // booleans compare as "True" or "False" and the window handle
                                    // as decimal digits.
                                    string objVal = (elemCol[f].GetCurrentPropertyValue(getProp(propType))).ToString();

                                    // Without the "r|" prefix the comparison is exact, ordinal and
                                    // case-sensitive.
                                    if (!propValue.StartsWith("r|"))
                                    {
                                        if (objVal != propValue)
                                        {
                                            // One mismatch rejects this candidate, and takes back
                                            // its own count if an earlier property matched. Each
                                            // candidate is therefore tested against all
                                            // properties on its own, and the matches seen before
                                            // it still count toward reqIndex.
                                            bSearch = false;
                                            if (bMatchFound) matchCount--;
                                            break;
                                        }
                                        else
                                        {
                                            // A candidate adds at most one to the count however
                                            // many properties it matches, because bMatchFound
                                            // guards the increment.
                                            if (bMatchFound == false)
                                            {
                                                matchCount++;
                                                bMatchFound = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With the "r|" prefix, the rest of the value is a .NET
                                        // regular expression tested with IsMatch, unanchored and
                                        // case-sensitive, so "NAME::r|Save" matches "Save As" and
                                        // "Don't Save" but not "save".
                                        if (!System.Text.RegularExpressions.Regex.IsMatch(objVal, propValue.Substring(2, propValue.Length - 2)))
                                        {
                                            if (bMatchFound) matchCount--;
                                            bSearch = false;
                                            break;
                                        }
                                        else
                                        {
                                            if (bMatchFound == false)
                                            {
                                                matchCount++;
                                                bMatchFound = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // A rejected candidate is skipped, and the next one is tried with
                            // bSearch set back to true.
                            if (bSearch == false)
                            {
                                continue;
                            }

                            // The candidate is taken when its running match count reaches the
                            // requested index. For example, INDEX::1 takes the second matching
                            // element.
                            if (reqIndex == matchCount)
                            {
                                nextElem = elemCol[f];
                                break;
                            }
                        }
                    }
                }

                // A step whose last candidate was rejected leaves bSearch false, and a step that
                // ran out of candidates leaves the count short of reqIndex; both cases end in the
                // exception below.
                if (bSearch == false)
                {
                    nextReturnElem = null;
                }
                else
                {
                    if (reqIndex == matchCount)
                    {
                        return nextElem;
                    }
                }

                // The exception is caught just below, where bSupress decides between a silent null
                // and a reported failure.
                throw new System.Windows.Automation.ElementNotAvailableException();
            }
            catch (Exception ex)
            {
                // Suppressed lookups are how Exist, SetRoot and getElement(string) get a null with
                // no dialog.
                if (bSupress)
                {
                    return null;
                }
                else
                {
                    // Failures are logged under this fixed name instead of the calling action's
                    // name.
                    String strMethod = "Object Identification";

                    if (ExtremeTest.bShowErrorPopup)
                    {
                        var ret = MessageBox.Show(ex.Message + " \r\n " + rp.StackTrace(), "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

                        switch (ret.ToString())
                        {
                            case "Abort":
                                rp.ActionError(strMethod, rp.StackTrace());
                                Script.engine.Interrupt();
                                break;
                            case "Retry":
                                rp.ActionError(strMethod, rp.StackTrace());
                                // Retry passes the string as already formatted. Formatting it a
                                // second time finds no commas left before property names, so it is
                                // searched unchanged.
                                return getElement(strObject, bSupress);
                            case "Ignore":
                                rp.ActionError(strMethod, rp.StackTrace());
                                return null;
                        }
                    }
                    else
                    {
                        rp.ActionError(strMethod, rp.StackTrace());
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Draws a highlight around the element's bounding rectangle through oNative.Highlight,
        /// given as left, top, right and bottom screen coordinates. The locator is resolved once
        /// for each of the five reads below. Any failure, including a miss, is swallowed with no
        /// dialog or log entry.
        /// </summary>
        public void Highlight(string strObject)
        {
            try
            {
                int hwnd = getElement(strObject).Current.NativeWindowHandle;
                int left = (int)getElement(strObject).Current.BoundingRectangle.Left;
                int right = (int)getElement(strObject).Current.BoundingRectangle.Right;
                int top = (int)getElement(strObject).Current.BoundingRectangle.Top;
                int bottom = (int)getElement(strObject).Current.BoundingRectangle.Bottom;
                
                oNative.Highlight(left, top, right, bottom);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Highlights the iNode-th focusable subtree element, with the same silent handling of
        /// failures.
        /// </summary>
        public void Highlight(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                int hwnd = col[iNode].Current.NativeWindowHandle;
                int left = (int)col[iNode].Current.BoundingRectangle.Left;
                int right = (int)col[iNode].Current.BoundingRectangle.Right;
                int top = (int)col[iNode].Current.BoundingRectangle.Top;
                int bottom = (int)col[iNode].Current.BoundingRectangle.Bottom;

                oNative.Highlight(left, top, right, bottom);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Invokes the element's default action through InvokePattern. A failure gives an error
        /// row.
        /// </summary>
        public void Invoke(string strObject)
        {
            try
            {
                // Unlike the other actions, no dialog is offered and bShowErrorPopup is not read;
                // the failure is only logged, and the script continues.
                InvokePattern invpat = (InvokePattern)getElement(strObject).GetCurrentPattern(InvokePattern.Pattern);
                invpat.Invoke();
            }
            catch (Exception ex)
            {
                rp.ActionError("Invoke", rp.StackTrace());
            }
        }

        /// <summary>
        /// Invokes the focusable descendant at iNode. A failure gives an error row.
        /// </summary>
        public void Invoke(string strObject, int iNode)
        {
            try
            {
                AutomationElement ae = getElement(strObject);
                // Same handling for the iNode-th focusable element; nothing here waits for the
                // invoked control to respond.
                AutomationElementCollection col = ae.FindAll(TreeScope.Subtree, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                InvokePattern invpat = (InvokePattern)col[iNode].GetCurrentPattern(InvokePattern.Pattern);


                invpat.Invoke();
            }
            catch (Exception ex)
            {
                rp.ActionError("Invoke", rp.StackTrace());
            }
        }

        /// <summary>
        /// Maps a property name, case-insensitively, to its AutomationProperty; an unknown name
        /// gives null. Every name here also appears in getformattedstring's pattern, which adds
        /// INDEX. A name added here must be added there too, or a comma before it stays part of the
        /// previous value.
        /// </summary>
        public AutomationProperty getProp(string sProp)
        {
            switch (sProp.ToUpper())
            {
                case "ACCELERATORKEY":
                    return AutomationElement.AcceleratorKeyProperty;

                case "ACCESSKEY":
                    return AutomationElement.AccessKeyProperty;

                case "AUTOMATIONID":
                    return AutomationElement.AutomationIdProperty;

                case "CONTROLTYPE":
                    return AutomationElement.ControlTypeProperty;

                case "BOUNDINGRECTANGLE":
                    return AutomationElement.BoundingRectangleProperty;

                case "CLASSNAME":
                    return AutomationElement.ClassNameProperty;

                case "CLICKABLEPOINT":
                    return AutomationElement.ClickablePointProperty;

                case "CULTURE":
                    return AutomationElement.CultureProperty;

                case "FRAMEWORKID":
                    return AutomationElement.FrameworkIdProperty;

                case "HASKEYBOARDFOCUS":
                    return AutomationElement.HasKeyboardFocusProperty;

                case "HELPTEXT":
                    return AutomationElement.HelpTextProperty;

                case "ISCONTENTELEMENT":
                    return AutomationElement.IsContentElementProperty;

                case "ISCONTROLELEMENT":
                    return AutomationElement.IsControlElementProperty;

                case "ISDOCKPATTERNAVAILABLE":
                    return AutomationElement.IsDockPatternAvailableProperty;

                case "ISENABLED":
                    return AutomationElement.IsEnabledProperty;

                case "ISEXPANDCOLLAPSEPATTERNAVAILABLE":
                    return AutomationElement.IsExpandCollapsePatternAvailableProperty;

                case "ISGRIDITEMPATTERNAVAILABLE":
                    return AutomationElement.IsGridItemPatternAvailableProperty;

                case "ISGRIDPATTERNAVAILABLE":
                    return AutomationElement.IsGridPatternAvailableProperty;

                case "ISINVOKEPATTERNAVAILABLE":
                    return AutomationElement.IsInvokePatternAvailableProperty;

                case "ISITEMCONTAINERPATTERNAVAILABLE":
                    return AutomationElement.IsItemContainerPatternAvailableProperty;

                case "ISKEYBOARDFOCUSABLE":
                    return AutomationElement.IsKeyboardFocusableProperty;

                case "ISMULTIPLEVIEWPATTERNAVAILABLE":
                    return AutomationElement.IsMultipleViewPatternAvailableProperty;

                case "ISOFFSCREEN":
                    return AutomationElement.IsOffscreenProperty;

                case "ISPASSWORD":
                    return AutomationElement.IsPasswordProperty;

                case "ISRANGEVALUEPATTERNAVAILABLE":
                    return AutomationElement.IsRangeValuePatternAvailableProperty;

                case "ISREQUIREDFORFORM":
                    return AutomationElement.IsRequiredForFormProperty;

                case "ISSCROLLITEMPATTERNAVAILABLE":
                    return AutomationElement.IsScrollItemPatternAvailableProperty;

                case "ISSCROLLPATTERNAVAILABLE":
                    return AutomationElement.IsScrollPatternAvailableProperty;

                case "ISSELECTIONITEMPATTERNAVAILABLE":
                    return AutomationElement.IsSelectionItemPatternAvailableProperty;

                case "ISSELECTIONPATTERNAVAILABLE":
                    return AutomationElement.IsSelectionPatternAvailableProperty;

                case "ISSYNCHRONIZEDINPUTPATTERNAVAILABLE":
                    return AutomationElement.IsSynchronizedInputPatternAvailableProperty;

                case "ISTABLEITEMPATTERNAVAILABLE":
                    return AutomationElement.IsTableItemPatternAvailableProperty;

                case "ISTABLEPATTERNAVAILABLE":
                    return AutomationElement.IsTablePatternAvailableProperty;

                case "ISTEXTPATTERNAVAILABLE":
                    return AutomationElement.IsTextPatternAvailableProperty;

                case "ISTOGGLEPATTERNAVAILABLE":
                    return AutomationElement.IsTogglePatternAvailableProperty;

                case "ISTRANSFORMPATTERNAVAILABLE":
                    return AutomationElement.IsTransformPatternAvailableProperty;

                case "ISVALUEPATTERNAVAILABLE":
                    return AutomationElement.IsValuePatternAvailableProperty;

                case "ISVIRTUALIZEDITEMPATTERNAVAILABLE":
                    return AutomationElement.IsVirtualizedItemPatternAvailableProperty;

                case "ISWINDOWPATTERNAVAILABLE":
                    return AutomationElement.IsWindowPatternAvailableProperty;

                case "ITEMSTATUS":
                    return AutomationElement.ItemStatusProperty;

                case "ITEMTYPE":
                    return AutomationElement.ItemTypeProperty;

                case "LABELEDBY":
                    return AutomationElement.LabeledByProperty;

                case "LOCALIZEDCONTROLTYPE":
                    return AutomationElement.LocalizedControlTypeProperty;

                case "NAME":
                    return AutomationElement.NameProperty;

                case "NATIVEWINDOWHANDLE":
                    return AutomationElement.NativeWindowHandleProperty;

                // HWND is an alias for NATIVEWINDOWHANDLE, and getElements treats any property
                // name containing HWND as a handle condition.
                case "HWND":
                    return AutomationElement.NativeWindowHandleProperty;

                case "ORIENTATION":
                    return AutomationElement.OrientationProperty;

                case "PROCESSID":
                    return AutomationElement.ProcessIdProperty;

                case "RUNTIMEID":
                    return AutomationElement.RuntimeIdProperty;

                // INDEX also falls here; both lookups handle it before asking for a property.
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Maps a control type name, case-insensitively, to its ControlType; unknown names give
        /// null. The separator entry is spelled "SEPERATOR", and a locator has to use that spelling
        /// to reach ControlType.Separator.
        /// </summary>
        public ControlType getControl(string sProp)
        {
            switch (sProp.ToUpper())
            {
                case "BUTTON":
                    return ControlType.Button;

                case "CALENDAR":
                    return ControlType.Calendar;

                case "CHECKBOX":
                    return ControlType.CheckBox;

                case "COMBOBOX":
                    return ControlType.ComboBox;

                case "CUSTOM":
                    return ControlType.Custom;

                case "DATAGRID":
                    return ControlType.DataGrid;

                case "DATAITEM":
                    return ControlType.DataItem;

                case "DOCUMENT":
                    return ControlType.Document;

                case "EDIT":
                    return ControlType.Edit;

                case "GROUP":
                    return ControlType.Group;

                case "HEADER":
                    return ControlType.Header;

                case "HEADERITEM":
                    return ControlType.HeaderItem;

                case "HYPERLINK":
                    return ControlType.Hyperlink;

                case "IMAGE":
                    return ControlType.Image;

                case "LIST":
                    return ControlType.List;

                case "LISTITEM":
                    return ControlType.ListItem;

                case "MENU":
                    return ControlType.Menu;

                case "MENUBAR":
                    return ControlType.MenuBar;

                case "MENUITEM":
                    return ControlType.MenuItem;

                case "PANE":
                    return ControlType.Pane;

                case "PROGRESSBAR":
                    return ControlType.ProgressBar;

                case "RADIOBUTTON":
                    return ControlType.RadioButton;

                case "SCROLLBAR":
                    return ControlType.ScrollBar;

                case "SEPERATOR":
                    return ControlType.Separator;

                case "SLIDER":
                    return ControlType.Slider;

                case "SPINNER":
                    return ControlType.Spinner;

                case "SPLITBUTTON":
                    return ControlType.SplitButton;

                case "STATUSBAR":
                    return ControlType.StatusBar;

                case "TAB":
                    return ControlType.Tab;

                case "TABITEM":
                    return ControlType.TabItem;

                case "TABLE":
                    return ControlType.Table;

                case "TEXT":
                    return ControlType.Text;

                case "THUMB":
                    return ControlType.Thumb;

                case "TITLEBAR":
                    return ControlType.TitleBar;

                case "TOOLBAR":
                    return ControlType.ToolBar;

                case "TOOLTIP":
                    return ControlType.ToolTip;

                case "TREE":
                    return ControlType.Tree;

                case "TREEITEM":
                    return ControlType.TreeItem;

                case "WINDOW":
                    return ControlType.Window;

                default:
                    break;
            }

            return null;
        }
    }
}
