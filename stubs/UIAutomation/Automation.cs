// Stand-in for System.Windows.Automation (UIAutomationClient/UIAutomationTypes), which Mono lacks:
// the surface the program calls, over the Windows Forms windows of the running program. The root
// element is a desktop whose children are the open forms; each element is a control, or a list
// item, tree node or grid row/cell inside one. Every call is marshalled to the control's UI thread.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rect = System.Windows.Rect;
using WPoint = System.Windows.Point;

namespace System.Windows.Automation
{
    [Flags]
    public enum TreeScope
    {
        Element = 1,
        Children = 2,
        Descendants = 4,
        Subtree = 7
    }

    public class ElementNotAvailableException : InvalidOperationException
    {
        public ElementNotAvailableException() : base("The element is not available.") { }
    }

    public class NoClickablePointException : Exception
    {
        public NoClickablePointException() : base("The element has no clickable point.") { }
    }

    public class AutomationIdentifier
    {
        public string ProgrammaticName { get; private set; }

        internal AutomationIdentifier(string name)
        {
            ProgrammaticName = name;
        }

        public override string ToString()
        {
            return ProgrammaticName;
        }
    }

    public class AutomationProperty : AutomationIdentifier
    {
        internal readonly Func<AutomationElement, object> Get;

        internal AutomationProperty(string name, Func<AutomationElement, object> get) : base("AutomationElementIdentifiers." + name + "Property")
        {
            Get = get;
        }
    }

    public class AutomationPattern : AutomationIdentifier
    {
        internal readonly Func<AutomationElement, object> Create;

        internal AutomationPattern(string name, Func<AutomationElement, object> create) : base(name + "PatternIdentifiers.Pattern")
        {
            Create = create;
        }
    }

    public class ControlType : AutomationIdentifier
    {
        public string LocalizedControlType { get; private set; }

        ControlType(string name) : base("ControlType." + name)
        {
            LocalizedControlType = name.ToLowerInvariant();
        }

        public static readonly ControlType Button = new ControlType("Button"), Calendar = new ControlType("Calendar"),
            CheckBox = new ControlType("CheckBox"), ComboBox = new ControlType("ComboBox"), Custom = new ControlType("Custom"),
            DataGrid = new ControlType("DataGrid"), DataItem = new ControlType("DataItem"), Document = new ControlType("Document"),
            Edit = new ControlType("Edit"), Group = new ControlType("Group"), Header = new ControlType("Header"),
            HeaderItem = new ControlType("HeaderItem"), Hyperlink = new ControlType("Hyperlink"), Image = new ControlType("Image"),
            List = new ControlType("List"), ListItem = new ControlType("ListItem"), Menu = new ControlType("Menu"),
            MenuBar = new ControlType("MenuBar"), MenuItem = new ControlType("MenuItem"), Pane = new ControlType("Pane"),
            ProgressBar = new ControlType("ProgressBar"), RadioButton = new ControlType("RadioButton"), ScrollBar = new ControlType("ScrollBar"),
            Separator = new ControlType("Separator"), Slider = new ControlType("Slider"), Spinner = new ControlType("Spinner"),
            SplitButton = new ControlType("SplitButton"), StatusBar = new ControlType("StatusBar"), Tab = new ControlType("Tab"),
            TabItem = new ControlType("TabItem"), Table = new ControlType("Table"), Text = new ControlType("Text"),
            Thumb = new ControlType("Thumb"), TitleBar = new ControlType("TitleBar"), ToolBar = new ControlType("ToolBar"),
            ToolTip = new ControlType("ToolTip"), Tree = new ControlType("Tree"), TreeItem = new ControlType("TreeItem"),
            Window = new ControlType("Window");
    }

    public abstract class Condition
    {
        public static readonly Condition TrueCondition = new AndCondition();

        internal abstract bool Matches(AutomationElement e);
    }

    public class PropertyCondition : Condition
    {
        readonly AutomationProperty property;
        readonly object value;

        public PropertyCondition(AutomationProperty property, object value)
        {
            this.property = property;
            this.value = value;
        }

        internal override bool Matches(AutomationElement e)
        {
            object v = property.Get(e);
            if (v is IntPtr || value is IntPtr || v is int && value is long)
                return Convert.ToInt64(v is IntPtr ? (long)(IntPtr)v : v) == Convert.ToInt64(value is IntPtr ? (long)(IntPtr)value : value);
            return Equals(v, value);
        }
    }

    public class AndCondition : Condition
    {
        readonly Condition[] conditions;

        public AndCondition(params Condition[] conditions)
        {
            this.conditions = conditions;
        }

        internal override bool Matches(AutomationElement e)
        {
            return conditions.All(c => c.Matches(e));
        }
    }

    public class AutomationElementCollection : IEnumerable
    {
        readonly List<AutomationElement> items;

        internal AutomationElementCollection(List<AutomationElement> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }

        public AutomationElement this[int index] { get { return items[index]; } }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class AutomationElement
    {
        // What the element is: the desktop (all null), a control, or an item inside Owner.
        internal readonly Control Control;
        internal readonly object Item;
        internal readonly Control Owner;

        AutomationElement(Control control, object item = null, Control owner = null)
        {
            Control = control;
            Item = item;
            Owner = owner ?? control;
        }

        public static AutomationElement RootElement
        {
            get { return new AutomationElement(null); }
        }

        public static AutomationElement FromHandle(IntPtr hwnd)
        {
            Control c = Application.OpenForms.Cast<Form>().Select(f => UI(f, () => FromHandleIn(f, hwnd))).FirstOrDefault(x => x != null);
            if (c == null) throw new ElementNotAvailableException();
            return new AutomationElement(c);
        }

        static Control FromHandleIn(Control c, IntPtr hwnd)
        {
            if (c.IsHandleCreated && c.Handle == hwnd) return c;
            return c.Controls.Cast<Control>().Select(x => FromHandleIn(x, hwnd)).FirstOrDefault(x => x != null);
        }

        /// <summary>Runs f on the UI thread of c.</summary>
        internal static T UI<T>(Control c, Func<T> f)
        {
            // A control never shown (a tab page not in front) has no handle; its parent's thread runs it.
            while (c != null && !c.IsHandleCreated) c = c.Parent;
            if (c != null && c.InvokeRequired) return (T)c.Invoke(f);
            return f();
        }

        internal T UI<T>(Func<T> f)
        {
            return UI(Owner ?? Application.OpenForms.Cast<Form>().FirstOrDefault(), f);
        }

        internal void UI(Action a)
        {
            UI<object>(() => { a(); return null; });
        }

        public override bool Equals(object obj)
        {
            AutomationElement o = obj as AutomationElement;
            return o != null && o.Control == Control && Equals(o.Item, Item) && o.Owner == Owner;
        }

        public override int GetHashCode()
        {
            return (Owner == null ? 0 : Owner.GetHashCode()) ^ (Item == null ? 0 : Item.GetHashCode());
        }

        // ---- the tree ----

        internal List<AutomationElement> Children()
        {
            return UI(() =>
            {
                var list = new List<AutomationElement>();
                if (Owner == null)
                {
                    foreach (Form f in Application.OpenForms) if (f.Visible) list.Add(new AutomationElement(f));
                    return list;
                }
                if (Item is TreeNode)
                {
                    foreach (TreeNode n in ((TreeNode)Item).Nodes) list.Add(new AutomationElement(null, n, Owner));
                    return list;
                }
                if (Item is DataGridViewRow)
                {
                    foreach (DataGridViewCell c in ((DataGridViewRow)Item).Cells) list.Add(new AutomationElement(null, c, Owner));
                    return list;
                }
                if (Item != null) return list;
                if (Control is ComboBox)
                {
                    list.Add(new AutomationElement(null, "Open", Owner));
                    foreach (object o in ((ComboBox)Control).Items) list.Add(new AutomationElement(null, new ListEntry(o), Owner));
                }
                else if (Control is ListBox)
                    foreach (object o in ((ListBox)Control).Items) list.Add(new AutomationElement(null, new ListEntry(o), Owner));
                else if (Control is TreeView)
                    foreach (TreeNode n in ((TreeView)Control).Nodes) list.Add(new AutomationElement(null, n, Owner));
                else if (Control is ToolStrip)
                {
                    foreach (ToolStripItem i in ((ToolStrip)Control).Items)
                        if (i.Visible) list.Add(new AutomationElement(null, i, Owner));
                }
                else if (Control is DataGridView)
                    foreach (DataGridViewRow r in ((DataGridView)Control).Rows) if (!r.IsNewRow) list.Add(new AutomationElement(null, r, Owner));
                // Every page of a tab control is its tab item, shown or not.
                foreach (Control c in Control.Controls.Cast<Control>().Reverse()) if (c.Visible || c is TabPage) list.Add(new AutomationElement(c));
                return list;
            });
        }

        IEnumerable<AutomationElement> Find(TreeScope scope, Condition condition)
        {
            if ((scope & TreeScope.Element) != 0 && condition.Matches(this)) yield return this;
            if ((scope & (TreeScope.Children | TreeScope.Descendants)) == 0) yield break;
            foreach (AutomationElement child in Children())
            {
                if (condition.Matches(child)) yield return child;
                if ((scope & TreeScope.Descendants) != 0)
                    foreach (AutomationElement d in child.Find(TreeScope.Descendants, condition)) yield return d;
            }
        }

        public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
        {
            return new AutomationElementCollection(Find(scope, condition).ToList());
        }

        public AutomationElement FindFirst(TreeScope scope, Condition condition)
        {
            return Find(scope, condition).FirstOrDefault();
        }

        // ---- properties ----

        internal class ListEntry
        {
            public readonly object Value;
            public ListEntry(object value) { Value = value; }
            public override bool Equals(object obj) { return obj is ListEntry && Equals(((ListEntry)obj).Value, Value); }
            public override int GetHashCode() { return Value == null ? 0 : Value.GetHashCode(); }
        }

        internal string Name()
        {
            return UI(() =>
            {
                if (Owner == null) return "Desktop";
                if (Item is string) return (string)Item;
                if (Item is ListEntry) return ((ListControl)Owner).GetItemText(((ListEntry)Item).Value);
                if (Item is TreeNode) return ((TreeNode)Item).Text;
                if (Item is ToolStripItem) return ((ToolStripItem)Item).Text;
                if (Item is DataGridViewRow) return "Row " + ((DataGridViewRow)Item).Index;
                if (Item is DataGridViewCell)
                {
                    DataGridViewCell c = (DataGridViewCell)Item;
                    return c.OwningColumn.HeaderText + " Row " + c.RowIndex;
                }
                if (Control is TextBoxBase || Control is ComboBox || Control is ListControl) return Control.AccessibleName ?? Control.Name;
                return Control.AccessibleName ?? (string.IsNullOrEmpty(Control.Text) ? Control.Name : Control.Text);
            });
        }

        internal ControlType Type()
        {
            if (Owner == null) return ControlType.Pane;
            if (Item is string) return ControlType.Button;
            if (Item is ListEntry) return ControlType.ListItem;
            if (Item is TreeNode) return ControlType.TreeItem;
            if (Item is ToolStripMenuItem) return ControlType.MenuItem;
            if (Item is ToolStripSeparator) return ControlType.Separator;
            if (Item is ToolStripItem) return ControlType.Button;
            if (Item is DataGridViewRow) return ControlType.DataItem;
            if (Item is DataGridViewCell) return ControlType.Edit;
            Control c = Control;
            if (c is Form) return ControlType.Window;
            if (c is CheckBox) return ControlType.CheckBox;
            if (c is RadioButton) return ControlType.RadioButton;
            if (c is ButtonBase) return ControlType.Button;
            if (c is ComboBox) return ControlType.ComboBox;
            if (c is ListBox) return ControlType.List;
            if (c is TextBoxBase) return ControlType.Edit;
            if (c is TreeView) return ControlType.Tree;
            if (c is DataGridView) return ControlType.DataGrid;
            if (c is TabControl) return ControlType.Tab;
            if (c is TabPage) return ControlType.TabItem;
            if (c is LinkLabel) return ControlType.Hyperlink;
            if (c is Label) return ControlType.Text;
            if (c is ProgressBar) return ControlType.ProgressBar;
            if (c is TrackBar) return ControlType.Slider;
            if (c is NumericUpDown) return ControlType.Spinner;
            if (c is PictureBox) return ControlType.Image;
            if (c is ScrollBar) return ControlType.ScrollBar;
            if (c is MenuStrip) return ControlType.MenuBar;
            if (c is StatusStrip) return ControlType.StatusBar;
            if (c is ToolStrip) return ControlType.ToolBar;
            if (c is DateTimePicker || c is MonthCalendar) return ControlType.Calendar;
            if (c is GroupBox) return ControlType.Group;
            if (c is WebBrowser) return ControlType.Document;
            if (c is Panel || c is SplitContainer) return ControlType.Pane;
            return ControlType.Custom;
        }

        /// <summary>The element's rectangle on the screen.</summary>
        internal Rect Bounds()
        {
            return UI(() =>
            {
                if (Owner == null)
                {
                    System.Drawing.Rectangle s = Screen.PrimaryScreen.Bounds;
                    return new Rect(s.X, s.Y, s.Width, s.Height);
                }
                System.Drawing.Rectangle r;
                if (Item == null) r = Control.Parent == null ? Control.Bounds : Control.Parent.RectangleToScreen(Control.Bounds);
                else
                {
                    // A node hidden under a collapsed parent has no bounds, as on Windows.
                    if (Item is TreeNode) r = ((TreeNode)Item).IsVisible ? ((TreeNode)Item).Bounds : System.Drawing.Rectangle.Empty;
                    else if (Item is ToolStripItem) r = ((ToolStripItem)Item).Bounds;
                    else if (Item is DataGridViewRow) r = ((DataGridView)Owner).GetRowDisplayRectangle(((DataGridViewRow)Item).Index, false);
                    else if (Item is DataGridViewCell) r = ((DataGridView)Owner).GetCellDisplayRectangle(((DataGridViewCell)Item).ColumnIndex, ((DataGridViewCell)Item).RowIndex, false);
                    else if (Item is string) r = new System.Drawing.Rectangle(Owner.Width - 18, 0, 18, Owner.Height);
                    else
                    {
                        int index = Owner is ComboBox ? ((ComboBox)Owner).Items.IndexOf(((ListEntry)Item).Value) : ((ListBox)Owner).Items.IndexOf(((ListEntry)Item).Value);
                        r = Owner is ListBox ? ((ListBox)Owner).GetItemRectangle(index) : new System.Drawing.Rectangle(0, Owner.Height + index * ((ComboBox)Owner).ItemHeight, Owner.Width, ((ComboBox)Owner).ItemHeight);
                    }
                    r = Owner.RectangleToScreen(r);
                }
                return new Rect(r.X, r.Y, r.Width, r.Height);
            });
        }

        internal bool Focusable()
        {
            return UI(() => Owner != null && (Item != null || (Control.CanSelect && !(Control is Form)) || Control is TextBoxBase || Control is ButtonBase));
        }

        internal int Handle()
        {
            return UI(() => Item == null && Control != null ? (int)Control.Handle : 0);
        }

        public object GetCurrentPropertyValue(AutomationProperty property)
        {
            return property.Get(this);
        }

        public object GetCurrentPattern(AutomationPattern pattern)
        {
            object p = pattern.Create(this);
            if (p == null) throw new InvalidOperationException("Unsupported pattern: " + pattern.ProgrammaticName);
            return p;
        }

        public bool TryGetCurrentPattern(AutomationPattern pattern, out object patternObject)
        {
            patternObject = pattern.Create(this);
            return patternObject != null;
        }

        public WPoint GetClickablePoint()
        {
            WPoint p;
            if (!TryGetClickablePoint(out p)) throw new NoClickablePointException();
            return p;
        }

        public bool TryGetClickablePoint(out WPoint clickablePoint)
        {
            Rect r = Bounds();
            clickablePoint = new WPoint(r.Left + r.Width / 2, r.Top + r.Height / 2);
            return r.Width > 0 && r.Height > 0;
        }

        /// <summary>Focuses the control; an item is selected in its owner, as a click would.</summary>
        public void SetFocus()
        {
            UI(() =>
            {
                if (Item is TreeNode) ((TreeView)Owner).SelectedNode = (TreeNode)Item;
                else if (Item is ListEntry) SelectionItemPattern.Choose(this);
                else if (Item is DataGridViewCell) ((DataGridView)Owner).CurrentCell = (DataGridViewCell)Item;
                if (Owner != null) Owner.Focus();
            });
        }

        public AutomationElementInformation Current
        {
            get { return new AutomationElementInformation(this); }
        }

        public struct AutomationElementInformation
        {
            readonly AutomationElement e;

            internal AutomationElementInformation(AutomationElement e)
            {
                this.e = e;
            }

            public string Name { get { return e.Name(); } }
            public Rect BoundingRectangle { get { return e.Bounds(); } }
            public bool IsEnabled { get { var x = e; return x.UI(() => x.Owner == null || x.Owner.Enabled); } }
            public bool IsKeyboardFocusable { get { return e.Focusable(); } }
            public int NativeWindowHandle { get { return e.Handle(); } }
        }

        static AutomationProperty P(string name, Func<AutomationElement, object> get)
        {
            return new AutomationProperty(name, get);
        }

        static AutomationProperty Has(AutomationPattern pattern)
        {
            string name = pattern.ProgrammaticName.Substring(0, pattern.ProgrammaticName.IndexOf("PatternIdentifiers"));
            return P("Is" + name + "PatternAvailable", e => pattern.Create(e) != null);
        }

        static readonly AutomationProperty None = P("None", e => "");

        public static readonly AutomationProperty NameProperty = P("Name", e => e.Name());
        public static readonly AutomationProperty AutomationIdProperty = P("AutomationId", e => e.UI(() => e.Item == null && e.Control != null ? e.Control.Name : ""));
        public static readonly AutomationProperty ControlTypeProperty = P("ControlType", e => e.Type());
        public static readonly AutomationProperty LocalizedControlTypeProperty = P("LocalizedControlType", e => e.Type().LocalizedControlType);
        public static readonly AutomationProperty ClassNameProperty = P("ClassName", e => e.Item == null && e.Control != null ? e.Control.GetType().Name : "");
        public static readonly AutomationProperty BoundingRectangleProperty = P("BoundingRectangle", e => e.Bounds());
        public static readonly AutomationProperty ClickablePointProperty = P("ClickablePoint", e => { WPoint p; e.TryGetClickablePoint(out p); return p; });
        public static readonly AutomationProperty IsEnabledProperty = P("IsEnabled", e => e.Current.IsEnabled);
        public static readonly AutomationProperty IsKeyboardFocusableProperty = P("IsKeyboardFocusable", e => e.Focusable());
        public static readonly AutomationProperty HasKeyboardFocusProperty = P("HasKeyboardFocus", e => e.UI(() => e.Item == null && e.Control != null && e.Control.Focused));
        public static readonly AutomationProperty NativeWindowHandleProperty = P("NativeWindowHandle", e => e.Handle());
        public static readonly AutomationProperty ProcessIdProperty = P("ProcessId", e => Diagnostics.Process.GetCurrentProcess().Id);
        public static readonly AutomationProperty RuntimeIdProperty = P("RuntimeId", e => new[] { 42, e.GetHashCode() });
        public static readonly AutomationProperty IsOffscreenProperty = P("IsOffscreen", e => e.UI(() => e.Owner != null && !e.Owner.Visible));
        public static readonly AutomationProperty IsPasswordProperty = P("IsPassword", e => e.UI(() => e.Item == null && e.Control is TextBox && ((TextBox)e.Control).PasswordChar != '\0'));
        public static readonly AutomationProperty HelpTextProperty = P("HelpText", e => e.UI(() => e.Item == null && e.Control != null ? e.Control.AccessibleDescription ?? "" : ""));
        public static readonly AutomationProperty FrameworkIdProperty = P("FrameworkId", e => "WinForm");
        public static readonly AutomationProperty IsContentElementProperty = P("IsContentElement", e => true);
        public static readonly AutomationProperty IsControlElementProperty = P("IsControlElement", e => true);
        public static readonly AutomationProperty AcceleratorKeyProperty = None, AccessKeyProperty = None, CultureProperty = None, ItemStatusProperty = None,
            ItemTypeProperty = None, LabeledByProperty = None, OrientationProperty = None, IsRequiredForFormProperty = P("IsRequiredForForm", e => false);
        public static readonly AutomationProperty IsInvokePatternAvailableProperty = Has(InvokePattern.Pattern);
        public static readonly AutomationProperty IsValuePatternAvailableProperty = Has(ValuePattern.Pattern);
        public static readonly AutomationProperty IsTogglePatternAvailableProperty = Has(TogglePattern.Pattern);
        public static readonly AutomationProperty IsSelectionItemPatternAvailableProperty = Has(SelectionItemPattern.Pattern);
        public static readonly AutomationProperty IsExpandCollapsePatternAvailableProperty = Has(ExpandCollapsePattern.Pattern);
        public static readonly AutomationProperty IsTransformPatternAvailableProperty = Has(TransformPattern.Pattern);
        public static readonly AutomationProperty IsWindowPatternAvailableProperty = Has(WindowPattern.Pattern);
        public static readonly AutomationProperty IsDockPatternAvailableProperty = P("IsDockPatternAvailable", e => false),
            IsGridItemPatternAvailableProperty = P("IsGridItemPatternAvailable", e => e.Item is DataGridViewCell),
            IsGridPatternAvailableProperty = P("IsGridPatternAvailable", e => e.Item == null && e.Control is DataGridView),
            IsItemContainerPatternAvailableProperty = P("IsItemContainerPatternAvailable", e => false),
            IsMultipleViewPatternAvailableProperty = P("IsMultipleViewPatternAvailable", e => false),
            IsRangeValuePatternAvailableProperty = P("IsRangeValuePatternAvailable", e => e.Item == null && (e.Control is ProgressBar || e.Control is TrackBar)),
            IsScrollItemPatternAvailableProperty = P("IsScrollItemPatternAvailable", e => e.Item != null),
            IsScrollPatternAvailableProperty = P("IsScrollPatternAvailable", e => e.Item == null && e.Control is ScrollableControl && ((ScrollableControl)e.Control).AutoScroll),
            IsSelectionPatternAvailableProperty = P("IsSelectionPatternAvailable", e => e.Item == null && (e.Control is ListControl || e.Control is TreeView || e.Control is TabControl)),
            IsSynchronizedInputPatternAvailableProperty = P("IsSynchronizedInputPatternAvailable", e => false),
            IsTableItemPatternAvailableProperty = P("IsTableItemPatternAvailable", e => e.Item is DataGridViewCell),
            IsTablePatternAvailableProperty = P("IsTablePatternAvailable", e => e.Item == null && e.Control is DataGridView),
            IsTextPatternAvailableProperty = P("IsTextPatternAvailable", e => e.Item == null && e.Control is TextBoxBase),
            IsVirtualizedItemPatternAvailableProperty = P("IsVirtualizedItemPatternAvailable", e => false);
    }
}
