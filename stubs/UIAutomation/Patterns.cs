// Stand-in for the control patterns of System.Windows.Automation (see Automation.cs): each acts on
// the Windows Forms control or item behind its element, on the control's UI thread.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Automation
{
    public class InvokePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("Invoke", e =>
            e.Owner != null && (e.Item is string || e.Item is ToolStripItem || (e.Item == null && (e.Control is ButtonBase || e.Control is LinkLabel || e.Control is Label))) ? new InvokePattern(e) : null);

        readonly AutomationElement e;

        InvokePattern(AutomationElement e)
        {
            this.e = e;
        }

        /// <summary>Clicks a button or tool-strip item; the drop-down button of a combo box opens or closes its list.</summary>
        public void Invoke()
        {
            e.UI(() =>
            {
                if (e.Item is string) ((ComboBox)e.Owner).DroppedDown = !((ComboBox)e.Owner).DroppedDown;
                else if (e.Item is ToolStripItem) ((ToolStripItem)e.Item).PerformClick();
                else if (e.Control is Button) ((Button)e.Control).PerformClick();
                else typeof(Control).GetMethod("OnClick", Reflection.BindingFlags.NonPublic | Reflection.BindingFlags.Instance).Invoke(e.Control, new object[] { EventArgs.Empty });
            });
        }
    }

    public class ValuePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("Value", e =>
            e.Item is DataGridViewCell || (e.Item == null && (e.Control is TextBoxBase || e.Control is ComboBox || e.Control is NumericUpDown || e.Control is DateTimePicker)) ? new ValuePattern(e) : null);

        readonly AutomationElement e;

        ValuePattern(AutomationElement e)
        {
            this.e = e;
        }

        public ValuePatternInformation Current
        {
            get { return new ValuePatternInformation(e); }
        }

        public void SetValue(string value)
        {
            e.UI(() =>
            {
                if (e.Item is DataGridViewCell) ((DataGridViewCell)e.Item).Value = value;
                else e.Control.Text = value;
            });
        }

        public struct ValuePatternInformation
        {
            readonly AutomationElement e;

            internal ValuePatternInformation(AutomationElement e)
            {
                this.e = e;
            }

            public string Value
            {
                get { var x = e; return x.UI(() => x.Item is DataGridViewCell ? Convert.ToString(((DataGridViewCell)x.Item).Value) : x.Control.Text); }
            }

            public bool IsReadOnly
            {
                get { var x = e; return x.UI(() => x.Item is DataGridViewCell ? ((DataGridViewCell)x.Item).ReadOnly : x.Control is TextBoxBase && ((TextBoxBase)x.Control).ReadOnly); }
            }
        }
    }

    public class TogglePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("Toggle", e => e.Item == null && e.Control is CheckBox ? new TogglePattern(e) : null);

        readonly AutomationElement e;

        TogglePattern(AutomationElement e)
        {
            this.e = e;
        }

        public void Toggle()
        {
            e.UI(() => ((CheckBox)e.Control).Checked = !((CheckBox)e.Control).Checked);
        }
    }

    public class SelectionItemPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("SelectionItem", e =>
            e.Item is AutomationElement.ListEntry || e.Item is TreeNode || (e.Item == null && (e.Control is RadioButton || e.Control is TabPage)) ? new SelectionItemPattern(e) : null);

        readonly AutomationElement e;

        SelectionItemPattern(AutomationElement e)
        {
            this.e = e;
        }

        public void Select()
        {
            e.UI(() => Choose(e));
        }

        internal static void Choose(AutomationElement e)
        {
            if (e.Item is AutomationElement.ListEntry)
            {
                object v = ((AutomationElement.ListEntry)e.Item).Value;
                if (e.Owner is ComboBox) ((ComboBox)e.Owner).SelectedItem = v;
                else ((ListBox)e.Owner).SelectedItem = v;
            }
            else if (e.Item is TreeNode) ((TreeView)e.Owner).SelectedNode = (TreeNode)e.Item;
            else if (e.Control is RadioButton) ((RadioButton)e.Control).Checked = true;
            else ((TabControl)e.Control.Parent).SelectedTab = (TabPage)e.Control;
        }
    }

    public class ExpandCollapsePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("ExpandCollapse", e =>
            e.Item is TreeNode || (e.Item == null && e.Control is ComboBox) ? new ExpandCollapsePattern(e) : null);

        readonly AutomationElement e;

        ExpandCollapsePattern(AutomationElement e)
        {
            this.e = e;
        }

        public void Expand()
        {
            e.UI(() =>
            {
                if (e.Item is TreeNode) ((TreeNode)e.Item).Expand();
                else ((ComboBox)e.Control).DroppedDown = true;
            });
        }

        public void Collapse()
        {
            e.UI(() =>
            {
                if (e.Item is TreeNode) ((TreeNode)e.Item).Collapse();
                else ((ComboBox)e.Control).DroppedDown = false;
            });
        }
    }

    public class TransformPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("Transform", e => e.Item == null && e.Control is Form ? new TransformPattern(e) : null);

        readonly AutomationElement e;

        TransformPattern(AutomationElement e)
        {
            this.e = e;
        }

        public void Move(double x, double y)
        {
            e.UI(() => e.Control.Location = new Drawing.Point((int)x, (int)y));
        }

        public void Resize(double width, double height)
        {
            e.UI(() => e.Control.Size = new Drawing.Size((int)width, (int)height));
        }

        /// <summary>A window cannot rotate.</summary>
        public void Rotate(double degrees)
        {
            throw new InvalidOperationException("The element cannot be rotated.");
        }
    }

    public class WindowPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("Window", e => e.Item == null && e.Control is Form ? new WindowPattern(e) : null);

        readonly AutomationElement e;

        WindowPattern(AutomationElement e)
        {
            this.e = e;
        }

        public void Close()
        {
            e.UI(() => ((Form)e.Control).Close());
        }
    }

    public class LegacyIAccessiblePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("LegacyIAccessible", e => e.Item == null && e.Control != null ? new LegacyIAccessiblePattern(e) : null);

        readonly AutomationElement e;

        LegacyIAccessiblePattern(AutomationElement e)
        {
            this.e = e;
        }

        public LegacyIAccessiblePatternInformation Current
        {
            get { return e.UI(() => new LegacyIAccessiblePatternInformation(e.Control.AccessibilityObject, e.Name(), e.Control, e.Type())); }
        }

        // The role each element type gives, for a control whose accessibility data leaves it Default.
        static readonly Dictionary<ControlType, AccessibleRole> Roles = new Dictionary<ControlType, AccessibleRole>
        {
            { ControlType.Window, AccessibleRole.Window }, { ControlType.Pane, AccessibleRole.Pane }, { ControlType.Edit, AccessibleRole.Text },
            { ControlType.Text, AccessibleRole.StaticText }, { ControlType.Button, AccessibleRole.PushButton },
            { ControlType.CheckBox, AccessibleRole.CheckButton }, { ControlType.RadioButton, AccessibleRole.RadioButton },
            { ControlType.ComboBox, AccessibleRole.ComboBox }, { ControlType.List, AccessibleRole.List }, { ControlType.Tree, AccessibleRole.Outline },
            { ControlType.DataGrid, AccessibleRole.Table }, { ControlType.Tab, AccessibleRole.PageTabList }, { ControlType.TabItem, AccessibleRole.PageTab },
            { ControlType.Hyperlink, AccessibleRole.Link }, { ControlType.ProgressBar, AccessibleRole.ProgressBar }, { ControlType.Slider, AccessibleRole.Slider },
            { ControlType.Spinner, AccessibleRole.SpinButton }, { ControlType.Image, AccessibleRole.Graphic }, { ControlType.ScrollBar, AccessibleRole.ScrollBar },
            { ControlType.MenuBar, AccessibleRole.MenuBar }, { ControlType.StatusBar, AccessibleRole.StatusBar }, { ControlType.ToolBar, AccessibleRole.ToolBar },
            { ControlType.Group, AccessibleRole.Grouping }, { ControlType.Document, AccessibleRole.Document }
        };

        /// <summary>The control's accessibility object, read when Current is taken.</summary>
        public struct LegacyIAccessiblePatternInformation
        {
            // Without an accessible name of its own, a control is named as its element is. A text
            // or combo box holds its text as its value.
            internal LegacyIAccessiblePatternInformation(AccessibleObject a, string name, Control c, ControlType type)
            {
                Name = a.Name ?? name;
                Value = c is TextBoxBase || c is ComboBox ? c.Text : a.Value ?? "";
                Role = (uint)(a.Role == AccessibleRole.Default && Roles.ContainsKey(type) ? Roles[type] : a.Role);
                State = (uint)a.State;
                KeyboardShortcut = a.KeyboardShortcut ?? "";
                Help = a.Help ?? "";
                Description = a.Description ?? "";
                DefaultAction = a.DefaultAction ?? "";
                ChildId = 0;
            }

            public string Name { get; private set; }
            public string Value { get; private set; }
            public uint Role { get; private set; }
            public uint State { get; private set; }
            public string KeyboardShortcut { get; private set; }
            public string Help { get; private set; }
            public string Description { get; private set; }
            public string DefaultAction { get; private set; }
            public int ChildId { get; private set; }
        }
    }
}
