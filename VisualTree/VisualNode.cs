/*
 * Draws one binary tree node as a user control: a filled circle holding the node's value, plus
 * lines to its children's positions below. Horizontal placement comes from treeWidth, whose two
 * entries split the control's width into a left and right share. The node's circle is saved as a
 * hit region on each paint, and a right-click inside it records the node as ClickedNode and shows
 * the shared context menu. Radius, font, menu, design and clicked node are static, so they are
 * shared by every VisualNode of the same T.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VisualTree
{
    internal class VisualNode<T> : UserControl
    {
        Unit4.CollectionsLib.BinNode<T> bt;
        int[] treeWidth;
        Graphics gc;

        /// <summary>
        /// Shared by every node; set both by VisualNodeHeight and by each SizeChanged, so the last
        /// resized node decides it for all.
        /// </summary>
        private static int radius;

        private VisualNode<T> leftNode;
        private VisualNode<T> rightNode;

        private static TreeContextMenu treeContextMenu;
        private static int visualNodeHeight;

        private static Design design = Design.Instance();
        internal static Design Design { get { return design; } set { design = value; } }
        public static int VisualNodeHeight
        {
            get { return visualNodeHeight; }
            // Radius is a quarter of the height, so the circle's diameter is the top half of the
            // control; height 80 gives radius 20.
            set { visualNodeHeight = value; radius = visualNodeHeight / 4; }
        }

        public int[] TreeWidth
        {
            get { return treeWidth; }
            set { treeWidth = value; }
        }

        public Unit4.CollectionsLib.BinNode<T> Bt
        {
            get { return bt; }
            set { bt = value; }
        }


        public static TreeContextMenu TreeContextMenu
        {
            set { treeContextMenu = value; }
        }

        /// <summary>
        /// Set on right-click before the menu opens, so menu event handlers can read which node the
        /// action targets.
        /// </summary>
        private static VisualNode<T> clickedNode;
        public static VisualNode<T> ClickedNode
        {
            get { return clickedNode; }
        }

        public VisualNode<T> LeftNode
        {
            get { return leftNode; }
            set { leftNode = value; }
        }

        public VisualNode<T> RightNode
        {
            get { return rightNode; }
            set { rightNode = value; }
        }

        System.Drawing.Region region;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The width is set after InitializeComponent, and the resulting SizeChanged recomputes
        /// radius and font from visualNodeHeight.
        /// </summary>
        public VisualNode(Unit4.CollectionsLib.BinNode<T> node, int width, System.Drawing.Point location, int[] treeWidth)
        {
            bt = node;
            InitializeComponent();
            this.Location = location;
            this.Size = new System.Drawing.Size(width, visualNodeHeight);
            this.treeWidth = treeWidth;
        }

        private void VisualNode_Paint(object sender, PaintEventArgs e)
        {
            // Integer division runs first: width 300 with treeWidth {1,2} gives 300/3*1 = 100,
            // while width 100 with {2,1} gives 33*2 = 66.
            int center = this.ClientSize.Width / (treeWidth[0] + treeWidth[1]) * treeWidth[0];
            gc = e.Graphics;

            gc.FillEllipse(design.nodeBrush, center - radius, 0,
                radius * 2, radius * 2);
            gc.DrawEllipse(design.linePen, center - radius, 0,
                radius * 2, radius * 2);

            // Set region to circle:
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddEllipse(center - radius, 0, radius * 2, radius * 2);
            if (region != null) region.Dispose();
            // The previous region is disposed first, and the saved region is what the click
            // handler tests.
            region = new System.Drawing.Region(gp);
            gp.Dispose();

            gc.DrawString(bt.GetValue().ToString(), Design.TextFont, design.textBrush,
                center - radius / 2 + Design.TextFont.Size / 2, radius / 2);

            if (bt.GetLeft() != null)
            {
                int[] subTreeWidth = leftNode.treeWidth;
                // Treats the left child's span as the strip from 0 to center and places the line
                // end at its share of that strip.
                int subTreeCenter = center / (subTreeWidth[0] + subTreeWidth[1]) * subTreeWidth[0];
                gc.DrawLine(design.linePen, center, radius * 2, subTreeCenter, this.ClientSize.Height);

            }

            if (bt.GetRight() != null)
            {
                int[] subTreeWidth = rightNode.treeWidth;
                // Same split for the right strip from center to the full width; the result is an
                // offset, so center is added when drawing.
                int subTreeCenter = (this.Width - center) / (subTreeWidth[0] + subTreeWidth[1]) * subTreeWidth[0];
                gc.DrawLine(design.linePen, center, radius * 2, center + subTreeCenter, this.ClientSize.Height);
            }
        }

        private void VisualNode_SizeChanged(object sender, EventArgs e)
        {
            gc = this.CreateGraphics();
            // Clamped to at least 1 so a very short control still draws a circle.
            radius = Math.Max(1, this.ClientSize.Height / 4);
            // Font size is half the radius and is written to shared state, so one resize changes
            // the text of every node.
            VisualTree.Design.TextFont = new System.Drawing.Font(VisualTree.Design.TextFont.FontFamily, radius / 2f);
            this.Invalidate();
            gc.Dispose();
        }

        private void VisualNode_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit-tests against the circle saved by the last paint, so clicks in the control's
            // empty corners are ignored.
            if (region.IsVisible(new System.Drawing.Point(e.X, e.Y)) && e.Button == MouseButtons.Right)
            {
                System.Console.WriteLine("right inside!!! " + bt.GetValue());
                VisualNode<T>.clickedNode = this;
                treeContextMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VisualNode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VisualNode";
            this.Size = new System.Drawing.Size(81, 68);
            this.Paint += new System.Windows.Forms.PaintEventHandler(VisualNode_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(VisualNode_MouseClick);
            this.SizeChanged += new System.EventHandler(VisualNode_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
