/*
 * xUnit tests of the VisualTree editor, run on the test thread. They drive Form1 and its menus
 * with PerformClick, reach private and static fields by reflection, and answer modal dialogs from
 * a background thread that clicks buttons found by their text. Together they cover what GetTree
 * returns, node editing through the context menu, the traversal strings, the scan panel, the XML
 * tree file, the File menu dialogs and the saved design.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Xml.Serialization;
using Unit4.CollectionsLib;
using VisualTree;
using Xunit;

namespace Tests
{
    public class VisualTreeTests
    {
        // 1(2(4, -), 3(5, 6))
        private static BinNode<int> Sample()
        {
            // 1(2(4, -), 3(5, 6)): node 2 has only a left child, so the traversals show where a
            // missing child is skipped.
            return new BinNode<int>(new BinNode<int>(new BinNode<int>(4), 2, null), 1,
                new BinNode<int>(new BinNode<int>(5), 3, new BinNode<int>(6)));
        }

        private static T Field<T>(object owner, string name)
        {
            // A renamed field makes GetField return null, and this line then throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void DrawTreeShowsTheEditorAndGetTreeReturnsTheEditedTree()
        {
            BinNode<int> tree = Sample();
            // This timer is a Windows Forms timer, so it ticks only in a message loop on this
            // thread. That loop is the one DrawTree runs until the editor closes, and the tick
            // does the checks there, then ends the editor.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // Stopped first so that the checks run only once.
                timer.Stop();
                Form editor = Application.OpenForms.OfType<Form1<int>>().Single();
                Assert.Same(tree, VisualBinTree<int>.GetTree());
                Size size = editor.ClientSize;
                // Menu items are found by position: item 1 resets the tree and must leave the
                // window size unchanged, and item 4 ends the editor.
                editor.MainMenuStrip.Items[1].PerformClick(); // reset
                Assert.Equal(size, editor.ClientSize);
                editor.MainMenuStrip.Items[4].PerformClick(); // end
            };
            timer.Start();
            VisualBinTree<int>.DrawTree(tree);

            // After the reset, the tree is a new single node holding 0, the default int.
            BinNode<int> edited = VisualBinTree<int>.GetTree();
            Assert.NotSame(tree, edited);
            Assert.Equal(0, edited.GetValue());
            Assert.Null(edited.GetLeft());
            Assert.Null(edited.GetRight());
        }

        [Fact]
        public void NodeMenuAddsChangesAndRemovesAndIgnoresBadText()
        {
            BinNode<int> tree = new BinNode<int>(1);
            Form1<int> editor = new Form1<int>(tree);
            // Sets the static clickedNode to the root's drawn node, as a right-click on it would,
            // so the menu acts on the root.
            typeof(VisualNode<int>).GetField("clickedNode", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, editor.DrawTree(tree, 100, new System.Drawing.Point(0, 0)));
            TreeContextMenu menu = Field<TreeContextMenu>(editor, "treeContextMenu1");
            ToolStripMenuItem add = (ToolStripMenuItem)menu.Items[0];

            // Adding "7" on the left creates a left child. The text "abc" on the right and the
            // empty text as a change leave no effect, as the asserts below show.
            Enter((MyToolStripTextMenuItem)add.DropDownItems[0], "7");
            Enter((MyToolStripTextMenuItem)add.DropDownItems[1], "abc");
            Enter((MyToolStripTextMenuItem)menu.Items[1], "");
            Assert.Equal(1, tree.GetValue());
            Assert.Equal(7, tree.GetLeft().GetValue());
            Assert.Null(tree.GetRight());

            Enter((MyToolStripTextMenuItem)menu.Items[1], "9");
            Assert.Equal(9, tree.GetValue());

            ((ToolStripMenuItem)menu.Items[2]).DropDownItems[0].PerformClick();
            // The first item of the remove submenu took off the left child.
            Assert.Null(tree.GetLeft());
        }

        // What Mono does on Enter in the text box: the item's Click, with no KeyPress.
        private static void Enter(MyToolStripTextMenuItem item, string text)
        {
            // Each text item holds its text box as its first drop-down item, and the box must be
            // empty again once the entry is taken.
            ToolStripTextBox box = (ToolStripTextBox)item.DropDownItems[0];
            box.Text = text;
            box.PerformClick();
            Assert.Equal("", box.Text);
        }

        [Fact]
        public void NodeMenuShowsOnlyWhatTheNodeAllows()
        {
            TreeContextMenu menu = new TreeContextMenu();
            ToolStripMenuItem add = (ToolStripMenuItem)menu.Items[0], remove = (ToolStripMenuItem)menu.Items[2];

            // The two flags tell whether the node has a left and a right child. Add offers only
            // the missing sides and remove only the present ones, and a submenu with nothing to
            // offer is hidden as a whole.
            menu.Openning(false, false);
            Assert.Equal(new[] { true, true, true, false }, new[] {
                add.Available, add.DropDownItems[0].Available, add.DropDownItems[1].Available, remove.Available });

            menu.Openning(true, false);
            Assert.Equal(new[] { true, false, true, true, true, false }, new[] {
                add.Available, add.DropDownItems[0].Available, add.DropDownItems[1].Available,
                remove.Available, remove.DropDownItems[0].Available, remove.DropDownItems[1].Available });

            menu.Openning(true, true);
            Assert.Equal(new[] { false, true, true, true }, new[] {
                add.Available, remove.Available, remove.DropDownItems[0].Available, remove.DropDownItems[1].Available });
        }

        [Fact]
        public void ScanOrders()
        {
            BinNode<int> tree = Sample();
            // Values are joined with " , ". Level order reads the tree row by row, left to right.
            Assert.Equal("1 , 2 , 4 , 3 , 5 , 6", Form1<int>.PreOrderTraversal(tree));
            Assert.Equal("4 , 2 , 1 , 5 , 3 , 6", Form1<int>.InOrderTraversal(tree));
            Assert.Equal("4 , 2 , 5 , 6 , 3 , 1", Form1<int>.PostOrderTraversal(tree));
            Assert.Equal("1 , 2 , 3 , 4 , 5 , 6", Form1<int>.LevelOrderTraversal(tree));
        }

        [Fact]
        public void ScanPanelShowsOnlyWithText()
        {
            ScanPannelUC panel = new ScanPannelUC();
            // An empty text hides the panel, and the getter returns the label's text.
            panel.Text = "";
            Assert.False(panel.Visible);
            panel.Text = "1 , 2";
            Assert.True(panel.Visible);
            Assert.Equal("1 , 2", panel.Text);
            panel.Text = "";
            Assert.False(panel.Visible);
        }

        [Fact]
        public void TreeFileRoundTrip()
        {
            // MyTreeNode is the XML-serializable form of the tree. The tree is wrapped, written to
            // a string, read back and copied into new BinNodes by CopyTree. Matching pre-order and
            // in-order strings show that both the shape and the values survived.
            XmlSerializer s = new XmlSerializer(typeof(MyTreeNode<int>));
            StringWriter w = new StringWriter();
            s.Serialize(w, new MyTreeNode<int>(Sample()));
            BinNode<int> read = MyTreeNode<int>.CopyTree((MyTreeNode<int>)s.Deserialize(new StringReader(w.ToString())));
            Assert.Equal(Form1<int>.PreOrderTraversal(Sample()), Form1<int>.PreOrderTraversal(read));
            Assert.Equal(Form1<int>.InOrderTraversal(Sample()), Form1<int>.InOrderTraversal(read));
            // MyTreeNode's ToString lists the values in in-order, spaced as shown.
            Assert.Equal("  4   2   1   5   3   6  ", new MyTreeNode<int>(read).ToString());
        }

        [Fact]
        public void FileMenuSavesAndReadsOnlyWhatTheDialogChoseAndReportsABadFile()
        {
            BinNode<int> tree = Sample();
            Form1<int> editor = new Form1<int>(tree);
            ToolStripMenuItem file = (ToolStripMenuItem)editor.MainMenuStrip.Items[0];
            // The file first holds junk, so each later step shows whether the file was overwritten
            // or read.
            string path = Path.GetFullPath("tree.v3");
            File.WriteAllText(path, "not a tree");

            Field<SaveFileDialog>(editor, "saveFileDialog1").FileName = path;
            // Cancelling the save dialog must leave the file untouched.
            Answer("Cancel");
            file.DropDownItems[0].PerformClick();
            Assert.Equal("not a tree", File.ReadAllText(path));

            Field<OpenFileDialog>(editor, "openFileDialog1").FileName = path;
            // Opening the junk file brings up a box closed by OK, and the editor keeps its own
            // tree.
            Answer("Open", "OK");
            file.DropDownItems[1].PerformClick();
            Assert.Same(tree, editor.Bt);
            // Opening with FileShare.None throws if the failed read left the file open.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();

            // This time the save goes through, so the following Open reads back a new tree with
            // the same pre-order.
            Answer("Save", "OK");
            file.DropDownItems[0].PerformClick();
            Answer("Open");
            file.DropDownItems[1].PerformClick();
            Assert.NotSame(tree, editor.Bt);
            Assert.Equal(Form1<int>.PreOrderTraversal(tree), Form1<int>.PreOrderTraversal(editor.Bt));
            File.Delete(path);
        }

        // Clicks the buttons named, one after the other, as each shows in a dialog.
        private static void Answer(params string[] buttons)
        {
            // Runs apart from the test thread, which is held inside the modal dialog's loop. For
            // each name in turn, it polls every 100 ms for a visible button with that text, then
            // clicks it on the button's own thread through BeginInvoke.
            System.Threading.Thread thread = new System.Threading.Thread(delegate()
            {
                foreach (string text in buttons)
                {
                    Button button = null;
                    while (button == null)
                    {
                        System.Threading.Thread.Sleep(100);
                        try
                        {
                            // ToArray copies the open forms at once. If a dialog changes during
                            // the walk, the catch below lets the polling go on.
                            button = Application.OpenForms.Cast<Form>().ToArray().SelectMany(Buttons)
                                .FirstOrDefault(b => b.Text == text && b.Visible && b.IsHandleCreated);
                        }
                        catch (System.InvalidOperationException) { } // a dialog changed while it was read
                    }
                    button.BeginInvoke(new MethodInvoker(button.PerformClick));
                }
            });
            // A background thread does not keep the test process alive if a button never shows.
            thread.IsBackground = true;
            thread.Start();
        }

        private static System.Collections.Generic.IEnumerable<Button> Buttons(Control control)
        {
            // Depth-first: the buttons nested inside child controls come before the control's
            // direct buttons.
            return control.Controls.Cast<Control>().SelectMany(Buttons).Concat(control.Controls.OfType<Button>());
        }

        [Fact]
        public void DesignRoundTripKeepsColoursFontAndClampedSize()
        {
            // Instance gives the design object the later editors in this test use, so the changes
            // made here reach them.
            Design design = Design.Instance();
            // A width of 50 comes back as 100 while a height of 300 stays. TextFont is static, yet
            // the serif font set before saving comes back from the stream.
            design.Width = 50;
            design.Height = 300;
            design.NodeColor = Color.Red;
            Design.TextFont = new Font(FontFamily.GenericSerif, 10);
            MemoryStream stream = new MemoryStream();
            new SoapFormatter().Serialize(stream, design);

            design.NodeColor = Color.Blue;
            Design.TextFont = new Font(FontFamily.GenericSansSerif, 10);
            stream.Position = 0;
            Design read = (Design)new SoapFormatter().Deserialize(stream);
            Assert.Equal(100, read.Width);
            Assert.Equal(300, read.Height);
            Assert.Equal(Color.Red.ToArgb(), read.NodeColor.ToArgb());
            Assert.Equal(FontFamily.GenericSerif.Name, Design.TextFont.FontFamily.Name);

            // "שמור עיצוב" saves it, the next editor loads it, and one that can't be read is passed over.
            Form1<int> editor = new Form1<int>(Sample());
            ((ToolStripMenuItem)editor.MainMenuStrip.Items[3]).DropDownItems[6].PerformClick();
            design.NodeColor = Color.Blue;
            new Form1<int>(Sample());
            Assert.Equal(Color.Red.ToArgb(), design.NodeColor.ToArgb());
            // Junk at the design file's path: building an editor must not throw.
            string path = @"c:\\visualTree\VisualTree.ini";
            File.WriteAllText(path, "not a design");
            new Form1<int>(Sample());
            // Removed so that later runs start without a saved design.
            File.Delete(path);
        }
    }
}
