/*
 * Shows a binary tree of BinNode<T> values as VisualNode<T> controls inside panel1, one horizontal
 * band per tree level, and lets the user edit, save, load and traverse it. Assigning Bt rebuilds
 * every visual node through DrawTree, then Form1_Resize derives the row height from the tree
 * height and lays everything out again with ResizeTree. Context-menu handlers act on the static
 * VisualNode<T>.ClickedNode, parse the typed text into T with TryParse, and change the data node
 * and its visual node together. Colors, font and window size live in the static Design instance,
 * which is loaded from an ini file at construction and written back on request. The Scan menu
 * fills a ScanForm with traversal strings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Unit4.CollectionsLib;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading;

namespace VisualTree
{
    /// <summary>
    /// The context menu and the clicked node are static on VisualNode&lt;T&gt;, so they are shared
    /// by every form of the same T.
    /// </summary>
    internal class Form1<T> : Form
    {
        #region <T> Section
        private TreeContextMenu treeContextMenu1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem readToolStripMenuItem;
        private ToolStripMenuItem nodeToolStripMenuItem;
        private ToolStripMenuItem addRightToolStripMenuItem;
        private ToolStripMenuItem addLeftToolStripMenuItem;
        private ToolStripMenuItem scanToolStripMenuItem;
        private ToolStripMenuItem removeRightToolStripMenuItem;
        private ToolStripMenuItem removeLeftToolStripMenuItem;
        private ToolStripMenuItem scanStartOrderToolStripMenuItem;
        private ToolStripMenuItem scanInOrderToolStripMenuItem;
        private ToolStripMenuItem scanEndOrderToolStripMenuItem;
        private ToolStripMenuItem scanLevelToolStripMenuItem;
        private ToolStripMenuItem cleanToolStripMenuItem;
        private ToolStripMenuItem designToolStripMenuItem;
        private ToolStripMenuItem nodeColorToolStripMenuItem;
        private ToolStripMenuItem textColorToolStripMenuItem;
        private ToolStripMenuItem bgColorToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem fontToolStripMenuItem;
        private ToolStripMenuItem endToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ColorDialog colorDialog1;
        private FontDialog fontDialog1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem saveDesighToolStripMenuItem;
        private SaveFileDialog saveFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolStripMenuItem lineColorToolStripMenuItem;
        private Panel panel1;
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// Root visual control. Its Bt is the data root, and it is null until the Bt setter has
        /// drawn a tree.
        /// </summary>
        private VisualNode<T> visualTreeRoot;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.readToolStripMenuItem = new ToolStripMenuItem();
            this.cleanToolStripMenuItem = new ToolStripMenuItem();
            this.scanToolStripMenuItem = new ToolStripMenuItem();
            this.scanStartOrderToolStripMenuItem = new ToolStripMenuItem();
            this.scanInOrderToolStripMenuItem = new ToolStripMenuItem();
            this.scanEndOrderToolStripMenuItem = new ToolStripMenuItem();
            this.scanLevelToolStripMenuItem = new ToolStripMenuItem();
            this.designToolStripMenuItem = new ToolStripMenuItem();
            this.nodeColorToolStripMenuItem = new ToolStripMenuItem();
            this.textColorToolStripMenuItem = new ToolStripMenuItem();
            this.bgColorToolStripMenuItem = new ToolStripMenuItem();
            this.lineColorToolStripMenuItem = new ToolStripMenuItem();
            this.fontToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.saveDesighToolStripMenuItem = new ToolStripMenuItem();
            this.endToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.colorDialog1 = new ColorDialog();
            this.fontDialog1 = new FontDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.panel1 = new Panel();
            this.openFileDialog1 = new OpenFileDialog();
            this.treeContextMenu1 = new TreeContextMenu();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.cleanToolStripMenuItem,
            this.scanToolStripMenuItem,
            this.designToolStripMenuItem,
            this.endToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(835, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.readToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.fileToolStripMenuItem.Text = "קובץ";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.saveToolStripMenuItem.Text = "שמור";
            this.saveToolStripMenuItem.ToolTipText = "שמור את העץ בקובץ";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // readToolStripMenuItem
            // 
            this.readToolStripMenuItem.Name = "readToolStripMenuItem";
            this.readToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.readToolStripMenuItem.Text = "קרא";
            this.readToolStripMenuItem.ToolTipText = "קרא עץ מקובץ";
            this.readToolStripMenuItem.Click += new System.EventHandler(this.readToolStripMenuItem_Click);
            // 
            // cleanToolStripMenuItem
            // 
            this.cleanToolStripMenuItem.Name = "cleanToolStripMenuItem";
            this.cleanToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.cleanToolStripMenuItem.Text = "איתחול";
            this.cleanToolStripMenuItem.ToolTipText = "מאתחל את העץ";
            this.cleanToolStripMenuItem.Click += new System.EventHandler(this.cleanToolStripMenuItem_Click);
            // 
            // scanToolStripMenuItem
            // 
            this.scanToolStripMenuItem.AutoToolTip = true;
            this.scanToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.scanStartOrderToolStripMenuItem,
            this.scanInOrderToolStripMenuItem,
            this.scanEndOrderToolStripMenuItem,
            this.scanLevelToolStripMenuItem});
            this.scanToolStripMenuItem.Name = "scanToolStripMenuItem";
            this.scanToolStripMenuItem.Size = new System.Drawing.Size(79, 20);
            this.scanToolStripMenuItem.Text = "הצג סריקה";
            this.scanToolStripMenuItem.DropDownClosed += new System.EventHandler(this.scanToolStripMenuItem_DropDownClosed);
            // 
            // scanStartOrderToolStripMenuItem
            // 
            this.scanStartOrderToolStripMenuItem.CheckOnClick = true;
            this.scanStartOrderToolStripMenuItem.Name = "scanStartOrderToolStripMenuItem";
            this.scanStartOrderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.scanStartOrderToolStripMenuItem.Text = "בסדר תחילי";
            this.scanStartOrderToolStripMenuItem.Click += new System.EventHandler(this.scanOrderToolStripMenuItem_Click);
            // 
            // scanInOrderToolStripMenuItem
            // 
            this.scanInOrderToolStripMenuItem.CheckOnClick = true;
            this.scanInOrderToolStripMenuItem.Name = "scanInOrderToolStripMenuItem";
            this.scanInOrderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.scanInOrderToolStripMenuItem.Text = "בסדר תוכי";
            this.scanInOrderToolStripMenuItem.Click += new System.EventHandler(this.scanOrderToolStripMenuItem_Click);
            // 
            // scanEndOrderToolStripMenuItem
            // 
            this.scanEndOrderToolStripMenuItem.CheckOnClick = true;
            this.scanEndOrderToolStripMenuItem.Name = "scanEndOrderToolStripMenuItem";
            this.scanEndOrderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.scanEndOrderToolStripMenuItem.Text = "בסדר סופי";
            this.scanEndOrderToolStripMenuItem.Click += new System.EventHandler(this.scanOrderToolStripMenuItem_Click);
            // 
            // scanLevelToolStripMenuItem
            // 
            this.scanLevelToolStripMenuItem.CheckOnClick = true;
            this.scanLevelToolStripMenuItem.Name = "scanLevelToolStripMenuItem";
            this.scanLevelToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.scanLevelToolStripMenuItem.Text = "ע\"פ רמות";
            this.scanLevelToolStripMenuItem.Click += new System.EventHandler(this.scanOrderToolStripMenuItem_Click);
            // 
            // designToolStripMenuItem
            // 
            this.designToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.nodeColorToolStripMenuItem,
            this.textColorToolStripMenuItem,
            this.bgColorToolStripMenuItem,
            this.lineColorToolStripMenuItem,
            this.fontToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveDesighToolStripMenuItem});
            this.designToolStripMenuItem.Name = "designToolStripMenuItem";
            this.designToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.designToolStripMenuItem.Text = "עיצוב";
            // 
            // nodeColorToolStripMenuItem
            // 
            this.nodeColorToolStripMenuItem.Name = "nodeColorToolStripMenuItem";
            this.nodeColorToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.nodeColorToolStripMenuItem.Text = "צבע צומת";
            this.nodeColorToolStripMenuItem.ToolTipText = "קבע את צבע הצמתים בצץ";
            this.nodeColorToolStripMenuItem.Click += new System.EventHandler(this.nodeColorToolStripMenuItem_Click);
            // 
            // textColorToolStripMenuItem
            // 
            this.textColorToolStripMenuItem.Name = "textColorToolStripMenuItem";
            this.textColorToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.textColorToolStripMenuItem.Text = "צבע טקסט";
            this.textColorToolStripMenuItem.ToolTipText = "קבע את צבע הטקסט";
            this.textColorToolStripMenuItem.Click += new System.EventHandler(this.textColorToolStripMenuItem_Click);
            // 
            // bgColorToolStripMenuItem
            // 
            this.bgColorToolStripMenuItem.Name = "bgColorToolStripMenuItem";
            this.bgColorToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.bgColorToolStripMenuItem.Text = "צבע רקע";
            this.bgColorToolStripMenuItem.ToolTipText = "קבע את צבע הרקע ";
            this.bgColorToolStripMenuItem.Click += new System.EventHandler(this.bgColorToolStripMenuItem_Click);
            // 
            // lineColorToolStripMenuItem
            // 
            this.lineColorToolStripMenuItem.Name = "lineColorToolStripMenuItem";
            this.lineColorToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.lineColorToolStripMenuItem.Text = "צבע קו";
            this.lineColorToolStripMenuItem.Click += new System.EventHandler(this.lineColorToolStripMenuItem_Click);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.fontToolStripMenuItem.Text = "גופן";
            this.fontToolStripMenuItem.ToolTipText = "קבע את גופן בצומת";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(133, 6);
            // 
            // saveDesighToolStripMenuItem
            // 
            this.saveDesighToolStripMenuItem.Name = "saveDesighToolStripMenuItem";
            this.saveDesighToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.saveDesighToolStripMenuItem.Text = "שמור עיצוב";
            this.saveDesighToolStripMenuItem.Click += new System.EventHandler(this.saveDesighToolStripMenuItem_Click);
            // 
            // endToolStripMenuItem
            // 
            this.endToolStripMenuItem.Name = "endToolStripMenuItem";
            this.endToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
            this.endToolStripMenuItem.Text = "סיים";
            this.endToolStripMenuItem.Click += new System.EventHandler(this.endToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.aboutToolStripMenuItem.Text = "אודות";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "v3";
            this.saveFileDialog1.Filter = "v3 files (*.v3)|*.v3";
            this.saveFileDialog1.InitialDirectory = "c:\\visualTree";
            this.saveFileDialog1.Title = "Save a visualTree File";
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(835, 332);
            this.panel1.TabIndex = 2;
            // 
            // treeContextMenu1
            // 
            this.treeContextMenu1.Name = "treeContextMenu1";
            this.treeContextMenu1.Size = new System.Drawing.Size(140, 70);
            this.treeContextMenu1.RemoveRightNode += new System.EventHandler(this.treeContextMenu1_RemoveRightNode);
            this.treeContextMenu1.AddLeftNode += new System.EventHandler<TextEventArgs>(this.treeContextMenu1_AddLeftNode);
            this.treeContextMenu1.Opening += new CancelEventHandler(this.treeContextMenu1_Opening);
            this.treeContextMenu1.ChangeNodeInfo += new System.EventHandler<VisualTree.TextEventArgs>(this.treeContextMenu1_ChangeNodeInfo);
            this.treeContextMenu1.RemoveLeftNode += new System.EventHandler(this.treeContextMenu1_RemoveLeftNode);
            this.treeContextMenu1.AddRightNode += new System.EventHandler<VisualTree.TextEventArgs>(this.treeContextMenu1_AddRightNode);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 356);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.RightToLeft = RightToLeft.Yes;
            this.Text = "Form1";
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        /// <summary>
        /// Never assigned in the shown code, so Dispose skips disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created on first use and again after the user closes it, which is detected through
        /// IsDisposed.
        /// </summary>
        private ScanForm scanFrm = null;

        private BinNode<T> bt;
        /// <summary>
        /// The setter order matters. The stored design size is restored, the old controls are taken
        /// out of panel1, and the new tree is drawn. Form1_Resize then recomputes VisualNodeHeight,
        /// because DrawTree placed nodes using the previous height.
        /// </summary>
        public BinNode<T> Bt
        {
            get { return bt; }
            set
            {
                bt = value;
                this.ClientSize = new Size(design.Width, design.Height);
                CleanTree(visualTreeRoot);
                visualTreeRoot = DrawTree(bt, ClientSize.Width, new Point(0, 0));
                Form1_Resize(null, null);
            }
        }

        /// <summary>
        /// Start folder for the file dialogs and folder of the design file. It is created on demand
        /// before use.
        /// </summary>
        private static String defaultPath = @"c:\\visualTree";
        private static String designFile = "VisualTree.ini";
        /// <summary>
        /// Static and shared by every Form1&lt;T&gt;. getDesigh may replace it with the
        /// deserialized copy.
        /// </summary>
        private static Design design = Design.Instance();

        public Form1() :
            this(null)
        { }

        /// <summary>
        /// getDesigh runs before BackColor is read so a loaded background applies. The static
        /// context menu is set before Bt creates any VisualNode. A null tree becomes one node
        /// parsed from "0"; if T cannot parse "0", the FormatException leaves the constructor.
        /// </summary>
        public Form1(BinNode<T> bt)
        {
            InitializeComponent();
            getDesigh();
            BackColor = design.bgColor;
            VisualNode<T>.TreeContextMenu = treeContextMenu1;

            if (bt == null)
                Bt = new BinNode<T>(TryParse("0"));
            else
                Bt = bt;
        }

        /// <summary>
        /// Each node gets its full width, and the width is split between the subtrees in the ratio
        /// of TreeWidth's left and right extents. Example: a root with two leaves has extents
        /// [2,2]; at width 400 each child gets 200, and the right child starts at x+200.
        /// </summary>
        public VisualNode<T> DrawTree(BinNode<T> bt, int width, Point location)
        {
            if (bt == null) return null;

            // calculate TreeWidth
            int[] treeWidth = TreeWidth(bt);

            // create the Visual node
            VisualNode<T> vbt = new VisualNode<T>(bt, width, location, treeWidth);

            Debug.WriteLine("location =" + location);

            // draw the subTrees
            double singlewidth = (double)width / (treeWidth[0] + treeWidth[1]);
            // The left subtree sits one row lower, starting at the same X.
            if (bt.GetLeft() != null)
                vbt.LeftNode = DrawTree(bt.GetLeft(), (int)(singlewidth * treeWidth[0]),
                        new Point(location.X, location.Y + VisualNode<T>.VisualNodeHeight));

            // The right subtree starts after the left subtree's share.
            if (bt.GetRight() != null)
                vbt.RightNode = DrawTree(bt.GetRight(), (int)(singlewidth * treeWidth[1]),
                        new Point(location.X + (int)(singlewidth * treeWidth[0]),
                                location.Y + VisualNode<T>.VisualNodeHeight));

            /* adding to the panel */
            panel1.Controls.Add(vbt);
            return vbt;
        }

        public override void Refresh()
        {
            // Under Mono the form's Refresh repaints its own children only, not the nodes in panel1.
            panel1.Invalidate(true);
            base.Refresh();
        }

        /// <summary>
        /// Row height is the client height divided by the tree height, using integer division: 300
        /// pixels for a height-3 tree gives rows of 100. The client size is copied into design so
        /// saving the design keeps it. Handlers call this with null arguments after any structural
        /// change.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Starts at 1 so the division below has a nonzero divisor when there is no tree.
            int treeHeight = 1;
            if (visualTreeRoot != null && visualTreeRoot.Bt != null)
                treeHeight = TreeHeight(visualTreeRoot.Bt);
            VisualNode<T>.VisualNodeHeight = ClientSize.Height / treeHeight;
            design.Width = ClientSize.Width;
            design.Height = ClientSize.Height;

            ResizeTree(visualTreeRoot, ClientSize.Width, new Point(0, 0)); // Resize all 
        }
        /// <summary>
        /// Uses the same geometry as DrawTree, but moves and resizes the existing controls instead
        /// of creating them. TreeWidth is recomputed per node because any subtree may have grown or
        /// shrunk.
        /// </summary>
        private void ResizeTree(VisualNode<T> vbt, int width, Point location)
        {
            if (vbt != null)
            {
                vbt.TreeWidth = TreeWidth(vbt.Bt);
                vbt.Location = location;
                vbt.Size = new Size(width, VisualNode<T>.VisualNodeHeight);

                // calculate TreeWidth
                double singlewidth = (double)width / (vbt.TreeWidth[0] + vbt.TreeWidth[1]);

                if (vbt.LeftNode != null)
                    ResizeTree(vbt.LeftNode, (int)(singlewidth * vbt.TreeWidth[0]),
                            new Point(location.X, location.Y + VisualNode<T>.VisualNodeHeight));

                if (vbt.RightNode != null)
                    ResizeTree(vbt.RightNode, (int)(singlewidth * vbt.TreeWidth[1]),
                            new Point(location.X + (int)(singlewidth * vbt.TreeWidth[0]),
                                    location.Y + VisualNode<T>.VisualNodeHeight));
                vbt.Invalidate();
                // Repaints the whole form once for each visual node visited.
                Refresh();
            }

        }

        /// <summary>
        /// Counts the nodes on the longest root-to-leaf path: null gives 0, a leaf gives 1.
        /// </summary>
        private static int TreeHeight(BinNode<T> tr)
        {
            if (tr == null)
                return 0;
            else
                return Math.Max(TreeHeight(tr.GetLeft()), TreeHeight(tr.GetRight())) + 1;
        }

        /// <summary>
        /// Returns [left extent, right extent] in width units, with each node reserving one unit on
        /// each side. A left child pushes its subtree one unit left (left +1, right −1); a right
        /// child does the mirror. Example: a leaf gives [1,1]; a root with only a left leaf gives
        /// [max(1,2), max(1,0)] = [2,1].
        /// </summary>
        private static int[] TreeWidth(BinNode<T> bt)
        {
            if (bt == null)
                return new int[2];
            else
            {
                int[] width = new int[2];
                width[0] = 1; // the width of the left subtrees
                width[1] = 1; // the width of the right subtrees

                if (bt.GetLeft() != null)
                {
                    width[0] = Math.Max(width[0], TreeWidth(bt.GetLeft())[0] + 1);
                    width[1] = Math.Max(width[1], TreeWidth(bt.GetLeft())[1] - 1);
                }

                if (bt.GetRight() != null)
                {
                    width[0] = Math.Max(width[0], TreeWidth(bt.GetRight())[0] - 1);
                    width[1] = Math.Max(width[1], TreeWidth(bt.GetRight())[1] + 1);
                }
                return width;
            }
        }

        /// <summary>
        /// Adds or replaces the left child of the clicked node. Its visual node is drawn within the
        /// clicked node's current width and position, and then the whole tree is laid out again.
        /// </summary>
        private void treeContextMenu1_AddLeftNode(object sender, TextEventArgs e)
        {
            VisualNode<T> vbt = VisualNode<T>.ClickedNode;
            try
            {
                // Parsing comes before SetLeft, so text that is not a T leaves the tree unchanged
                // and the FormatException is swallowed below.
                T val = TryParse(e.Text);
                vbt.Bt.SetLeft(new BinNode<T>(val));
                int[] treeWidth = TreeWidth(vbt.Bt);
                double singlewidth = (double)vbt.Width / (treeWidth[0] + treeWidth[1]);

                vbt.LeftNode = DrawTree(vbt.Bt.GetLeft(), (int)(singlewidth * treeWidth[0]),
                        new Point(vbt.Location.X, vbt.Location.Y + VisualNode<T>.VisualNodeHeight));
                vbt.Invalidate();
                // A new level changes the row height and the widths of all ancestors, so only a
                // full relayout places everything correctly.
                Form1_Resize(null, null);
            }
            catch (FormatException exp) { }
        }

        /// <summary>
        /// Mirror of the left-add handler. The right subtree is offset by the left extent's share
        /// of the clicked node's width.
        /// </summary>
        private void treeContextMenu1_AddRightNode(object sender, TextEventArgs e)
        {
            VisualNode<T> vbt = VisualNode<T>.ClickedNode;
            try
            {
                T val = TryParse(e.Text);
                vbt.Bt.SetRight(new BinNode<T>(val));
                int[] treeWidth = TreeWidth(vbt.Bt);
                double singlewidth = (double)vbt.Width / (treeWidth[0] + treeWidth[1]);

                vbt.RightNode = DrawTree(vbt.Bt.GetRight(), (int)(singlewidth * treeWidth[1]),
                        new Point(vbt.Location.X + (int)(singlewidth * treeWidth[0]),
                                vbt.Location.Y + VisualNode<T>.VisualNodeHeight));
                vbt.Invalidate();
                Form1_Resize(null, null);
            }
            catch (FormatException exp) { }
        }

        /// <summary>
        /// Detaches the data child first, then disposes its visual controls, and clears the link so
        /// ResizeTree no longer visits them.
        /// </summary>
        private void treeContextMenu1_RemoveLeftNode(object sender, EventArgs e)
        {
            VisualNode<T> vbt = VisualNode<T>.ClickedNode;
            vbt.Bt.SetLeft(null);
            removeSubTree(vbt.LeftNode);
            vbt.LeftNode = null;
            vbt.Invalidate();
            Form1_Resize(null, null);
        }

        private void treeContextMenu1_RemoveRightNode(object sender, EventArgs e)
        {
            VisualNode<T> vbt = VisualNode<T>.ClickedNode;
            vbt.Bt.SetRight(null);
            removeSubTree(vbt.RightNode);
            vbt.RightNode = null;
            vbt.Invalidate();
            Form1_Resize(null, null);
        }

        /// <summary>
        /// Post-order, so children are removed from panel1 and disposed before their parent.
        /// </summary>
        private void removeSubTree(VisualNode<T> vbt)
        {
            if (vbt != null)
            {
                removeSubTree(vbt.LeftNode);
                removeSubTree(vbt.RightNode);
                panel1.Controls.Remove(vbt);
                vbt.Dispose();
                vbt = null;
            }
        }

        /// <summary>
        /// Only the value changes and the structure does not, so repainting this one node is enough
        /// and no relayout is done.
        /// </summary>
        private void treeContextMenu1_ChangeNodeInfo(object sender, TextEventArgs e)
        {
            VisualNode<T> vbt = VisualNode<T>.ClickedNode;
            try
            {
                T value = TryParse(e.Text);
                vbt.Bt.SetValue(value);
                vbt.Invalidate();
            }
            catch (FormatException exp) { }
        }

        /// <summary>
        /// Tells the menu whether the clicked node has a left and a right child. ClickedNode must
        /// already be set when the menu opens.
        /// </summary>
        private void treeContextMenu1_Opening(object sender, CancelEventArgs e)
        {
            treeContextMenu1.Openning(VisualNode<T>.ClickedNode.Bt.GetLeft() != null, VisualNode<T>.ClickedNode.Bt.GetRight() != null);
        }

        /// <summary>
        /// Uses T's TypeDescriptor converter with the invariant culture, so "1.5" parses the same
        /// whatever the system culture is. Any converter exception is rethrown as FormatException,
        /// with the original as the inner exception.
        /// </summary>
        private static T TryParse(String inValue)
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                return (T)converter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, inValue);
            }
            catch (Exception exp)
            {
                // The converter wraps the parse error (in an ArgumentException under Mono); the
                // handlers ignore text that is not a T by catching FormatException.
                throw new FormatException(exp.Message, exp);
            }
        }

        /// <summary>
        /// re_initialize the tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cleanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resets to a single node whose value is parsed from "0"; the Bt setter redraws it.
            Bt = new BinNode<T>(TryParse("0"));
        }

        /// <summary>
        /// Removes the old tree's visual nodes from panel1, parent before children.
        /// </summary>
        private void CleanTree(VisualNode<T> vbt)
        {
            if (vbt != null)
            {
                panel1.Controls.Remove(vbt);
                CleanTree(vbt.LeftNode);
                CleanTree(vbt.RightNode);
            }
        }

        /// <summary>
        /// The dialog result is not checked. Because the dialog is preset to the current color,
        /// Cancel keeps that color.
        /// </summary>
        private void nodeColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = design.NodeColor;
            colorDialog1.ShowDialog();
            design.NodeColor = colorDialog1.Color;
            Refresh();
        }

        private void textColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = design.TextColor;
            colorDialog1.ShowDialog();
            design.TextColor = colorDialog1.Color;
            Refresh();
        }

        /// <summary>
        /// The background goes on the form itself and is stored in design so a saved design keeps
        /// it.
        /// </summary>
        private void bgColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = BackColor;
            colorDialog1.ShowDialog();
            BackColor = colorDialog1.Color;
            design.bgColor = BackColor;
            Refresh();
        }

        private void lineColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = design.LineColor;
            colorDialog1.ShowDialog();
            design.LineColor = colorDialog1.Color;
            Refresh();
        }

        /// <summary>
        /// The font is read and written through Design's static TextFont rather than the design
        /// instance.
        /// </summary>
        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = Design.TextFont;
            fontDialog1.ShowDialog();
            Design.TextFont = fontDialog1.Font;
            Refresh();
        }

        private void endToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        }

        /// <summary>
        /// Shows the dialog on a new STA thread and blocks with Join until it closes. The default
        /// folder is created first so InitialDirectory exists. Any result other than OK returns "".
        /// </summary>
        private String getFileName(FileDialog fileDialog)
        {
            fileDialog.InitialDirectory = defaultPath;
            Directory.CreateDirectory(defaultPath);
            DialogState state = new DialogState();
            state.dialog = fileDialog;

            Thread thread = new Thread(new ThreadStart(state.ThreadProcShowDialog));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return state.result == DialogResult.OK ? fileDialog.FileName : "";
        }

        /// <summary>
        /// The tree is wrapped in MyTreeNode&lt;T&gt; for XmlSerializer. FileMode.Create overwrites
        /// an existing file.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = getFileName(saveFileDialog1);
            if (path != "")
            {
                XmlSerializer s = new XmlSerializer(typeof(MyTreeNode<T>));
                Stream fs = File.Open(path, FileMode.Create, FileAccess.Write);
                TextWriter w = new StreamWriter(fs);
                s.Serialize(w, new MyTreeNode<T>(Bt));
                w.Close();
            }
        }

        /// <summary>
        /// XmlSerializer reports bad content as InvalidOperationException; the message is shown
        /// with the tooltip text as caption, and the current tree is kept. finally closes the
        /// reader on that return too. CopyTree turns the result back into BinNodes, and the Bt
        /// setter redraws.
        /// </summary>
        private void readToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = getFileName(openFileDialog1);
            if (path != "")
            {
                MyTreeNode<T> sbt = new MyTreeNode<T>();
                XmlSerializer s = new XmlSerializer(typeof(MyTreeNode<T>));

                Stream fs = File.Open(path, FileMode.Open, FileAccess.Read);
                TextReader r = new StreamReader(fs);
                try
                {
                    sbt = (MyTreeNode<T>)s.Deserialize(r);
                }
                catch (InvalidOperationException exp)
                {
                    MessageBox.Show(exp.Message, readToolStripMenuItem.ToolTipText);
                    return;
                }
                finally
                {
                    r.Close();
                }
                Bt = MyTreeNode<T>.CopyTree(sbt);
            }
        }

        /// <summary>
        /// SOAP-serializes the shared design object to the ini file in the default folder,
        /// replacing any earlier file.
        /// </summary>
        private void saveDesighToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Directory.CreateDirectory(defaultPath);
            FileStream fs = new FileStream(defaultPath + "\\" + designFile, FileMode.Create);
            SoapFormatter formatter = new SoapFormatter();
            formatter.Serialize(fs, design);
            fs.Close();
        }

        /// <summary>
        /// design is replaced only when deserialization succeeds; DesignBinder is set as the
        /// formatter's Binder before deserializing. Since design is static, the loaded values reach
        /// every form.
        /// </summary>
        private void getDesigh()
        {
            String path = defaultPath + "\\" + designFile;
            if (File.Exists(path))
            {
                FileStream fs = new FileStream(path, FileMode.Open);
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new DesignBinder();
                try
                {
                    design = (Design)formatter.Deserialize(fs);
                }
                catch (Exception exp) { } // an unreadable file leaves the defaults
                finally
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Writes each checked traversal into its panel of the scan window and clears the unchecked
        /// ones. The window is shown if hidden and repainted.
        /// </summary>
        private void scanToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            if (scanFrm == null || scanFrm.IsDisposed)
                scanFrm = new ScanForm();

            if (scanStartOrderToolStripMenuItem.Checked)
                scanFrm.StartOrderPanel.Text = PreOrderTraversal(Bt);
            else
                scanFrm.StartOrderPanel.Text = "";

            if (scanEndOrderToolStripMenuItem.Checked)
                scanFrm.EndOrderPanel.Text = PostOrderTraversal(Bt);
            else
                scanFrm.EndOrderPanel.Text = "";

            if (scanInOrderToolStripMenuItem.Checked)
                scanFrm.InOrderPanel.Text = InOrderTraversal(Bt);
            else
                scanFrm.InOrderPanel.Text = "";

            if (scanLevelToolStripMenuItem.Checked)
                scanFrm.LevelOrderPanel.Text = LevelOrderTraversal(Bt);
            else
                scanFrm.LevelOrderPanel.Text = "";

            if (!scanFrm.Visible) scanFrm.Show();
            scanFrm.Refresh();
        }


        #region Travels
        /// <summary>
        /// Gives the node value, then the left subtree, then the right, joined by " , "; tree must
        /// not be null. Example: root 1 with children 2 and 3 gives "1 , 2 , 3".
        /// </summary>
        public static String PreOrderTraversal(BinNode<T> tree)
        {
            String s = "";
            s += tree.GetValue();
            if (tree.GetLeft() != null) s += " , " + PreOrderTraversal(tree.GetLeft());
            if (tree.GetRight() != null) s += " , " + PreOrderTraversal(tree.GetRight());
            return s;
        }

        /// <summary>
        /// Gives the left subtree, then the value, then the right; the same tree gives "2 , 1 , 3".
        /// </summary>
        public static String InOrderTraversal(BinNode<T> tree)
        {
            String s = "";
            if (tree.GetLeft() != null) s += InOrderTraversal(tree.GetLeft()) + " , ";
            s += tree.GetValue();
            if (tree.GetRight() != null) s += " , " + InOrderTraversal(tree.GetRight());
            return s;
        }

        /// <summary>
        /// Gives both subtrees before the value; the same tree gives "2 , 3 , 1".
        /// </summary>
        public static String PostOrderTraversal(BinNode<T> tree)
        {
            String s = "";
            if (tree.GetLeft() != null) s += PostOrderTraversal(tree.GetLeft()) + " , ";
            if (tree.GetRight() != null) s += PostOrderTraversal(tree.GetRight()) + " , ";
            s += tree.GetValue();
            return s;
        }

        /// <summary>
        /// Breadth-first, using the Unit4 queue. Each value is prefixed with " , ", and the first
        /// three characters are cut at the end, so root 1 with children 2 and 3 gives "1 , 2 , 3".
        /// </summary>
        public static String LevelOrderTraversal(BinNode<T> tree)
        {
            String s = "";
            Queue<BinNode<T>> queue = new Queue<BinNode<T>>();
            queue.Insert(tree);
            while (!queue.IsEmpty())
            {
                BinNode<T> node = queue.Remove();
                s += " , " + node.GetValue();
                if (node.GetLeft() != null) queue.Insert(node.GetLeft());
                if (node.GetRight() != null) queue.Insert(node.GetRight());
            }
            s = s.Remove(0, 3);
            return s;
        }
        #endregion Travels

        /// <summary>
        /// CheckOnClick toggles the item before Click is raised, so the scan window updates at
        /// once, not only when the dropdown closes.
        /// </summary>
        private void scanOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scanToolStripMenuItem_DropDownClosed(sender, e);
        }

    }

}
