using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TesterAt.Tests
{
    /// <summary>A form on its own UI thread, as the application under test.</summary>
    public class AppUnderTest : IDisposable
    {
        public Form Form;
        public TextBox Name;
        public CheckBox Agree;
        public ComboBox Color;
        public TreeView Tree;
        public DataGridView Grid;
        public Label Result;
        public Panel Picture;
        readonly Thread ui;

        /// <summary>Shows the form that build makes, or the test form.</summary>
        public AppUnderTest(Func<Form> build = null)
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                Form = build == null ? Build() : build();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            shown.WaitOne(10000);
            Thread.Sleep(500);
        }

        Form Build()
        {
            Form = new Form { Name = "aut", Text = "AUT", StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(560, 420) };
            Name = new TextBox { Name = "txtName", Location = new Point(10, 10), Width = 150 };
            Agree = new CheckBox { Name = "chkAgree", Text = "Agree", Location = new Point(170, 10) };
            Button ok = new Button { Name = "btnOk", Text = "OK", Location = new Point(280, 10) };
            ok.Click += (s, e) => Result.Text = "clicked " + Name.Text;
            ok.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) Result.Text = "right"; };
            Result = new Label { Name = "lblResult", Text = "none", Location = new Point(370, 14), Width = 150 };
            Color = new ComboBox { Name = "cmbColor", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 40), Width = 150 };
            Color.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            Tree = new TreeView { Name = "tree", Location = new Point(10, 70), Size = new Size(150, 120) };
            TreeNode root = Tree.Nodes.Add("Root");
            root.Nodes.Add("Child").Nodes.Add("Leaf");
            Tree.Nodes.Add("Other");
            Grid = new DataGridView { Name = "grid", Location = new Point(170, 70), Size = new Size(300, 120), AllowUserToAddRows = false };
            Grid.Columns.Add("name", "Name");
            Grid.Columns.Add("age", "Age");
            Grid.Rows.Add("Ann", "31");
            Grid.Rows.Add("Bob", "42");
            Picture = new Panel { Name = "pic", Location = new Point(10, 220), Size = new Size(60, 40), BackColor = System.Drawing.Color.Black };
            Panel mark = new Panel { Location = new Point(7, 5), Size = new Size(11, 13), BackColor = System.Drawing.Color.FromArgb(250, 20, 200) };
            Picture.Controls.Add(mark);
            mark.Click += (s, e) => Result.Text = "image";
            Form.Controls.AddRange(new Control[] { Name, Agree, ok, Result, Color, Tree, Grid, Picture });
            return Form;
        }

        public T On<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public void Dispose()
        {
            try { Form.Invoke(new Action(Form.Close)); } catch (Exception) { }
            ui.Join(5000);
        }
    }

    public class DesktopTests
    {
        const string Win = "Window,automationid::aut>==>";

        [Fact]
        public void ControlsValuesAndClicks()
        {
            using (AppUnderTest app = new AppUnderTest())
            {
                TestFolder f = new TestFolder();
                string result = f.Run("uia.vbs",
                    "util.PrintOut uia.Exist(\"" + Win + "Button,name::OK\")\n" +
                    "uia.SetValue \"" + Win + "Edit,automationid::txtName\", \"Ann\"\n" +
                    "uia.Toggle \"" + Win + "CheckBox,name::Agree\"\n" +
                    "uia.Click \"" + Win + "Button,name::OK\"\n" +
                    "util.PrintOut uia.GetProperty(\"" + Win + "Text,automationid::lblResult\", \"name\")\n" +
                    "uia.ClickRight \"" + Win + "Button,name::OK\"\n" +
                    "util.PrintOut uia.GetProperty(\"" + Win + "Text,automationid::lblResult\", \"name\")\n" +
                    "uia.Invoke \"" + Win + "Button,name::OK\"\n" +
                    "util.PrintOut uia.GetProperty(\"" + Win + "Text,automationid::lblResult\", \"name\")\n" +
                    "util.PrintOut uia.GetLegacyProperty(\"" + Win + "Button,name::OK\", \"name\")\n" +
                    "util.PrintOut uia.GetProperty(\"" + Win + "OBJECT,automationid::btnOk,frameworkid::WinForm\", \"name\")\n" +
                    "util.PrintOut uia.GetChildCount(\"" + Win + "Tree,automationid::tree\") & \" \" & uia.GetSubtreeCount(\"" + Win + "Tree,automationid::tree\")\n" +
                    "uia.SetRoot \"Window,automationid::aut\"\n" +
                    "util.PrintOut uia.GetProperty(\"CheckBox,automationid::chkAgree\", \"controltype\")\n" +
                    "uia.SearchElementByChildren\nuia.ResetRoot\nuia.SearchElementBySubtree\n" +
                    "uia.Highlight \"" + Win + "Button,name::OK\"\n" +
                    "uia.SetFocus \"" + Win + "Edit,automationid::txtName\"\nuia.ClickWithFocus \"" + Win + "Button,name::OK\"\n" +
                    "uia.ClickRightWithFocus \"" + Win + "Button,name::OK\"\nuia.Click \"" + Win + "Button,name::OK\", 3, 3\n");

                Assert.Equal("True\r\nclicked Ann\r\nright\r\nclicked Ann\r\nOK\r\nOK\r\n2 5\r\nControlType.CheckBox", ExtremeTest.PrintValue);
                Assert.Equal("Pass:0 ; Fail:0 ; Complete:0", result);
                Assert.True(app.On(() => app.Agree.Checked));
            }
        }

        [Fact]
        public void DropDownsTreesAndGrids()
        {
            using (AppUnderTest app = new AppUnderTest())
            {
                TestFolder f = new TestFolder();
                f.Run("node.vbs", "uia.SelectTreeNode \"" + Win + "Tree,automationid::tree\", 0, 3\n");
                Assert.Equal("Other", app.On(() => app.Tree.SelectedNode.Text));
                f.Run("items.vbs",
                    "uia.Expand \"" + Win + "ComboBox,automationid::cmbColor\"\n" +
                    "uia.Collapse \"" + Win + "ComboBox,automationid::cmbColor\"\n" +
                    "uia.SelectFromDropDown \"" + Win + "ComboBox,automationid::cmbColor\", \"Blue\"\n" +
                    "util.PrintOut uia.GetProperty(\"" + Win + "ComboBox,automationid::cmbColor\", \"name\")\n" +
                    "uia.SelectTreeNode \"" + Win + "Tree,automationid::tree\", \"Root;Child\"\n" +
                    "uia.ExpandTreeNode \"" + Win + "Tree,automationid::tree\", 0\n" +
                    "uia.CollapseTreeNode \"" + Win + "Tree,automationid::tree\", \"Other\"\n" +
                    "uia.SetCellData \"" + Win + "DataGrid,automationid::grid\", 1, 1, \"43\"\n" +
                    "util.PrintOut uia.GetCellData(\"" + Win + "DataGrid,automationid::grid\", 1, 0) & \" \" & uia.GetCellData(\"" + Win + "DataGrid,automationid::grid\", 1, 1)\n");

                Assert.Equal("Blue", app.On(() => (string)app.Color.SelectedItem));
                Assert.Equal("Child", app.On(() => app.Tree.SelectedNode.Text));
                Assert.True(app.On(() => app.Tree.Nodes[0].IsExpanded));
                Assert.Equal("43", app.On(() => (string)app.Grid.Rows[1].Cells[1].Value));
                Assert.Equal("cmbColor\r\nBob 43", ExtremeTest.PrintValue);
            }
        }

        [Fact]
        public void WindowMoveResizeRotateAndClose()
        {
            using (AppUnderTest app = new AppUnderTest())
            {
                TestFolder f = new TestFolder();
                string result = f.Run("win.vbs",
                    "uia.MoveWindow \"Window,automationid::aut\", 150, 120\n" +
                    "uia.ResizeWindow \"Window,automationid::aut\", 600, 450\n" +
                    "uia.RotateWindow \"Window,automationid::aut\", 90\n");

                Assert.Equal(new Rectangle(150, 120, 600, 450), app.On(() => app.Form.Bounds));
                Assert.Equal("Pass:0 ; Fail:1 ; Complete:0", result);
                Assert.Contains("<td>RotateWindow</td>", f.Report("win"));

                f.Run("close.vbs", "uia.CloseWindow \"Window,automationid::aut\"\n");
                for (int i = 0; i < 50 && app.Form.Visible; i++) Thread.Sleep(100);
                Assert.False(app.Form.Visible);
            }
        }

        [Fact]
        public void MissingObjectGivesErrorRowAndRunGoesOn()
        {
            using (AppUnderTest app = new AppUnderTest())
            {
                TestFolder f = new TestFolder();
                string noise = Path.Combine(f.Dir, "noise.png");
                using (Bitmap b = new Bitmap(3, 3))
                {
                    for (int i = 0; i < 9; i++) b.SetPixel(i % 3, i / 3, System.Drawing.Color.FromArgb(28 * i, 255 - 29 * i, 91 * i % 256));
                    b.Save(noise, ImageFormat.Png);
                }
                string result = f.Run("missing.vbs",
                    "util.PrintOut uia.Exist(\"" + Win + "Button,name::Nope\")\n" +
                    "uia.Click \"" + Win + "Button,name::Nope\"\nutil.PrintOut \"after\"\n" +
                    "uia.SetValue \"" + Win + "Text,automationid::lblResult\", \"x\"\nuia.Invoke \"" + Win + "Button,name::Nope\"\n" +
                    "uia.Click \"" + Win + "Tree,automationid::tree>==>TreeItem,name::Leaf\"\nimg.ClickImage \"" + noise + "\"\n");

                Assert.Equal("False\r\nafter", ExtremeTest.PrintValue);
                Assert.Equal("Pass:0 ; Fail:5 ; Complete:0", result);
                string report = f.Report("missing");
                Assert.Equal(2, TestFolder.Rows(report, "Click"));
                foreach (string step in new[] { "SetValue", "Invoke", "ClickImage" }) Assert.Equal(1, TestFolder.Rows(report, step));
            }
        }

        [Fact]
        public void ImagesFoundOnScreenAndInPicturesAndClicked()
        {
            using (AppUnderTest app = new AppUnderTest())
            {
                TestFolder f = new TestFolder();
                Rectangle mark = app.On(() => app.Picture.RectangleToScreen(app.Picture.Controls[0].Bounds));
                string screen = Path.Combine(f.Dir, "screen.png");
                string part = Path.Combine(f.Dir, "mark.png");
                new Utility().CaptureScreenBitmap(screen);
                using (Bitmap all = new Bitmap(screen))
                using (Bitmap cut = all.Clone(new Rectangle(mark.X - 2, mark.Y - 2, 15, 17), PixelFormat.Format32bppArgb))
                {
                    cut.Save(part, ImageFormat.Png);
                }

                f.Run("img.vbs",
                    "util.PrintOut img.GetImageLocation(\"" + part + "\")\n" +
                    "util.PrintOut img.GetImageLocation(\"" + screen + "\", \"" + part + "\")\n" +
                    "util.PrintOut img.searchBitmap99(\"" + part + "\", 0, 0)\n" +
                    "img.HighlightImage \"" + part + "\"\nimg.ClickImage \"" + part + "\", 5, 5\n" +
                    "util.PrintOut uia.GetProperty(\"" + Win + "Text,automationid::lblResult\", \"name\")\n" +
                    "img.RightClickImage \"" + part + "\"\nimg.DoubleClickImage \"" + part + "\", 5, 5\n");

                string where = "Left: " + (mark.X - 2) + ", Top: " + (mark.Y - 2) + ", Right: " + (mark.X + 13) + ", Bottom: " + (mark.Y + 15);
                string at = "{X=" + (mark.X - 2) + ",Y=" + (mark.Y - 2) + ",Width=15,Height=17}";
                Assert.Equal(where + "\r\n" + where + "\r\n" + at + "\r\nimage", ExtremeTest.PrintValue);
            }
        }

        [Fact]
        public void IdeToolbarTabsAndEditor()
        {
            TestFolder f = new TestFolder();
            string first = f.Write("first.vbs", "util.PrintOut \"one\"\n");
            string second = f.Write("second.vbs", "util.PrintOut \"two\"\n");
            using (new AppUnderTest(() =>
            {
                ExtremeTest.mnForm = new ExtremeTest();
                ExtremeTest.mnForm.InitializeComponent();
                ExtremeTest.mnForm.LaunchTab(first);
                ExtremeTest.mnForm.LaunchTab(second);
                ExtremeTest.mnForm.LaunchTab(first);
                return ExtremeTest.mnForm;
            }))
            {
                try
                {
                    const string Ide = "Window,name::ExtremeTest>==>";
                    f.Run("ide.vbs",
                        "util.PrintOut uia.GetProperty(\"" + Ide + "ToolBar>==>Button,name::r|^(Run|Stop)$,index::1\", \"name\")\n" +
                        "util.PrintOut uia.GetProperty(\"" + Ide + "OBJECT,name::Run,index::1\", \"controltype\")\n" +
                        "uia.Select \"" + Ide + "TabItem,name::second.vbs\"\n" +
                        "util.PrintOut uia.GetLegacyProperty(\"" + Ide + "Edit,automationid::editor\", \"VALUE\")\n" +
                        "util.PrintOut uia.GetLegacyProperty(\"" + Ide + "Edit,automationid::editor\", \"ROLE\")\n" +
                        "uia.Highlight \"" + Ide + "ToolBar>==>Button,name::New\"\nuia.Click \"" + Ide + "ToolBar>==>Button,name::New\", 8, 8\nutil.Wait 1\n" +
                        "util.PrintOut uia.GetChildCount(\"" + Ide + "Tab\")\n");
                    Assert.Equal("Stop\r\nControlType.Button\r\nutil.PrintOut \"two\"\n\r\n42\r\n3", ExtremeTest.PrintValue);
                }
                finally
                {
                    ExtremeTest.mnForm = null;
                }
            }
        }
    }
}
