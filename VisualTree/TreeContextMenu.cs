/*
 * Builds the right-click menu for one tree node and turns its menu picks into five public events
 * that hosting code subscribes to. Add Left, Add Right and Change Info are text-entry items: each
 * opens a text box, and pressing Enter in it raises the matching event carrying the typed text.
 * Remove Left and Remove Right are plain click items whose events carry no text. Each handler
 * re-raises its event with the menu itself as sender and then closes the menu. Openning should be
 * called before showing the menu, so that only actions valid for the node's current children are
 * visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace VisualTree
{
    /// <summary>
    /// A single instance can serve every node; the target node is not stored here, so subscribers
    /// must learn which node was clicked elsewhere.
    /// </summary>
    public class TreeContextMenu : ContextMenuStrip
    {
        private ToolStripMenuItem addNodeToolStripMenuItem;
        private MyToolStripTextMenuItem addLeftNodeToolStripMenuItem;
        private MyToolStripTextMenuItem addRightNodeToolStripMenuItem;
        private MyToolStripTextMenuItem changeInfoToolStripMenuItem;
        private ToolStripMenuItem removeLeftToolStripMenuItem;
        private ToolStripMenuItem removeRightToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;

        /// <summary>
        /// Items are built in code after InitializeComponent, and the add and remove parents are
        /// filled with their sub-items before the top-level items are added.
        /// </summary>
        public TreeContextMenu()
        {
            InitializeComponent();

            // 
            // addLeftNodeToolStripMenuItem
            // 
            this.addLeftNodeToolStripMenuItem = new MyToolStripTextMenuItem();
            this.addLeftNodeToolStripMenuItem.Name = "addLeftNodeToolStripMenuItem";
            this.addLeftNodeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addLeftNodeToolStripMenuItem.Text = "Add Left";
            this.addLeftNodeToolStripMenuItem.ToolTipText = "מוסיף בן שמאלי";
            // Subscribing here routes the text box's Enter press through the dispatcher below,
            // which re-raises it as AddLeftNode.
            this.addLeftNodeToolStripMenuItem.TextEnterd +=new EventHandler<TextEventArgs>(addLeftNodeToolStripMenuItem_TextEnterd);

            // 
            // addRightNodeToolStripMenuItem
            // 
            this.addRightNodeToolStripMenuItem = new MyToolStripTextMenuItem();
            this.addRightNodeToolStripMenuItem.Name = "addRightNodeToolStripMenuItem";
            this.addRightNodeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addRightNodeToolStripMenuItem.Text = "Add Right";
            this.addRightNodeToolStripMenuItem.ToolTipText = "מוסיף בן ימני";
            this.addRightNodeToolStripMenuItem.TextEnterd += new EventHandler<TextEventArgs>(addRightNodeToolStripMenuItem_TextEnterd);

            // 
            // addNodeToolStripMenuItem
            // 
            this.addNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNodeToolStripMenuItem.Name = "addNodeToolStripMenuItem";
            this.addNodeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addNodeToolStripMenuItem.Text = "Add Node";
            this.addNodeToolStripMenuItem.ToolTipText = "מוסיף בן ";
            // Add Node is only a parent item; it has no handler of its own and just groups the
            // left and right entries.
            this.addNodeToolStripMenuItem.DropDownItems.Add(this.addLeftNodeToolStripMenuItem);
            this.addNodeToolStripMenuItem.DropDownItems.Add(this.addRightNodeToolStripMenuItem);

            // 
            // changeInfoToolStripMenuItem
            // 
            this.changeInfoToolStripMenuItem = new MyToolStripTextMenuItem();
            this.changeInfoToolStripMenuItem.Name = "changeInfoToolStripMenuItem";
            this.changeInfoToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.changeInfoToolStripMenuItem.Text = "Change Info";
            this.changeInfoToolStripMenuItem.ToolTipText = "משנה את ערך הצומת";
            this.changeInfoToolStripMenuItem.TextEnterd += new EventHandler<TextEventArgs>(changeInfoToolStripMenuItem_TextEnterd);

            // 
            // removeLeftToolStripMenuItem
            // 
            this.removeLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeLeftToolStripMenuItem.Name = "removeLeftToolStripMenuItem";
            this.removeLeftToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.removeLeftToolStripMenuItem.Text = "Remove Left";
            this.removeLeftToolStripMenuItem.ToolTipText = "מוחק תת-העץ השמאלי";
            this.removeLeftToolStripMenuItem.Click += new EventHandler(removeLeftToolStripMenuItem_Click);

            // 
            // removeRightToolStripMenuItem
            // 
            this.removeRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeRightToolStripMenuItem.Name = "removeRightToolStripMenuItem";
            this.removeRightToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.removeRightToolStripMenuItem.Text = "Remove Right";
            this.removeRightToolStripMenuItem.ToolTipText = "מוחק תת-העץ הימני";
            this.removeRightToolStripMenuItem.Click += new EventHandler(removeRightToolStripMenuItem_Click);

            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.ToolTipText = "מוחק תת-העץ ";
            this.removeToolStripMenuItem.DropDownItems.Add(this.removeLeftToolStripMenuItem);
            this.removeToolStripMenuItem.DropDownItems.Add(this.removeRightToolStripMenuItem);

            // Exactly three top-level entries: the two groups plus Change Info.
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNodeToolStripMenuItem,
            this.changeInfoToolStripMenuItem,
            this.removeToolStripMenuItem});

            this.Size = new System.Drawing.Size(153, 114);
        }

        // Add events to ContextMenuStrip:
        
        #region Events

        [Category("Action")]
        [Description("Fires when the Submit is .......")]
        public event EventHandler<TextEventArgs> AddLeftNode;

        [Category("Action")]
        [Description("Fires when the Submit is .......")]
        public event EventHandler<TextEventArgs> AddRightNode;

        [Category("Action")]
        [Description("Fires when the Submit is .......")]
        public event EventHandler<TextEventArgs> ChangeNodeInfo;

        [Category("Action")]
        [Description("Fires when the Submit is .......")]
        public event EventHandler RemoveLeftNode;

        [Category("Action")]
        [Description("Fires when the Submit is .......")]
        public event EventHandler RemoveRightNode;

        #endregion


        #region Dispatchers

        /// <summary>
        /// The TextEventArgs from the text item is passed on unchanged, so subscribers see the text
        /// as typed; the original sender is replaced by this menu.
        /// </summary>
        private void changeInfoToolStripMenuItem_TextEnterd(object sender, TextEventArgs e)
        {
            if (ChangeNodeInfo != null) ChangeNodeInfo(this, e);

            // Closing runs even when nothing is subscribed, so the menu disappears after every
            // entry.
            this.Close();
        }

        private void addLeftNodeToolStripMenuItem_TextEnterd(object sender, TextEventArgs e)
        {
            if (AddLeftNode != null) AddLeftNode(this, e);

            this.Close();
        }

        private void addRightNodeToolStripMenuItem_TextEnterd(object sender, TextEventArgs e)
        {
            if (AddRightNode != null) AddRightNode(this, e);

            this.Close();
        }

        /// <summary>
        /// Removal events forward the Click EventArgs, which carries no data about the node.
        /// </summary>
        private void removeRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RemoveRightNode != null) RemoveRightNode(this, e);

            this.Close();
        }

        private void removeLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RemoveLeftNode != null) RemoveLeftNode(this, e);

            this.Close();
        }

        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ContextMenuStrip
            //
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A true argument marks that side as already occupied. For left=true, right=false: Add
        /// Node and Add Right show, Add Left hides, Remove and Remove Left show, Remove Right
        /// hides.
        /// </summary>
        public void Openning(bool left, bool right)
        {
            // With both children present there is nothing to add, so the whole Add Node group is
            // hidden.
            addNodeToolStripMenuItem.Visible = !(left && right);
            addLeftNodeToolStripMenuItem.Visible = !left;
            addRightNodeToolStripMenuItem.Visible = !right;
            // The Remove group only appears when at least one child exists to remove.
            removeToolStripMenuItem.Visible = left || right;
            removeLeftToolStripMenuItem.Visible = left;
            removeRightToolStripMenuItem.Visible = right;
        }
    }


    /// <summary>
    /// A menu item whose drop-down holds a single text box, turning a finished entry into a
    /// TextEnterd event.
    /// </summary>
    public class MyToolStripTextMenuItem : ToolStripMenuItem
    {
        public event EventHandler<TextEventArgs> TextEnterd;

        private ToolStripTextBox toolStripText;
        public MyToolStripTextMenuItem()
        {
            toolStripText = new ToolStripTextBox();
            toolStripText.Name = "toolStripText";
            toolStripText.Size = new System.Drawing.Size(100, 23);

            // The text box is the item's only drop-down entry, so hovering the item opens it
            // directly.
            DropDownItems.Add(toolStripText);
            // Mono's finalizer of a text box item disposes its control through the window system,
            // which crashes the program when it runs at exit.
            GC.SuppressFinalize(toolStripText);

            toolStripText.KeyPress += new KeyPressEventHandler(toolStripText_KeyPress); 
            // Under Mono the drop-down takes Enter itself: no KeyPress '\r' arrives, and the text
            // box item raises Click instead (a mouse click in the box does not).
            toolStripText.Click += delegate { toolStripText_KeyPress(toolStripText, new KeyPressEventArgs('\r')); };
        }

        /// <summary>
        /// Only carriage return counts as submitting; other keys fall through to normal typing.
        /// </summary>
        private void toolStripText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // With no subscriber the text is neither sent nor cleared, so it stays in the box.
            if (e.KeyChar == '\r' && TextEnterd != null)
            {
                TextEnterd(this, new TextEventArgs(toolStripText.Text));
                // Clearing after raising the event lets subscribers read the text first and leaves
                // the box empty for the next use.
                toolStripText.Text = "";
            }
        }
    }

    /// <summary>
    /// Carries the entered text from the text menu items to subscribers of the tree menu events.
    /// </summary>
    public class TextEventArgs : EventArgs
    {
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public TextEventArgs(string text)
        {
            this.text = text;
        }
    }
}
