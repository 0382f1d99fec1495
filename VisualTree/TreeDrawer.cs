/*
 * Holds the drawing settings for a tree view and shows its scan results. Design is a single shared
 * settings object, reached through Instance(). Its color and font properties read and write that
 * shared object, and it saves and restores itself through ISerializable. DesignBinder limits which
 * types a saved settings file may bring back. VisualBinTree opens a tree drawing form and keeps
 * the last one so the tree can be read back after it closes. ScanForm stacks four hidden
 * scan-order panels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Unit4.CollectionsLib;
using System.ComponentModel;

namespace VisualTree
{
    [Serializable]
    class Design : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Created lazily by Instance(), or set by the deserializing constructor when none exists
        /// yet.
        /// </summary>
        private static Design instance;

        public int Width
        {
            get { return width; }
            // Clamps to a minimum of 100, so a stored 40 reads back as 100.
            set { width = Math.Max(100, value); }
        }
            
        public int Height
        {
            get { return height; }
            set { height = Math.Max(100, value); }
        }

        internal static Design Instance()
        {
            if (instance == null)
                instance = new Design();
            return instance;
        } 


        int width = 500, height = 500;

        public Brush nodeBrush = Brushes.Yellow;
        public Pen linePen= Pens.Black;
        public Brush textBrush = Brushes.Black;
        public Color bgColor = Color.Empty;
        private Font textFont = new Font("Microsoft Sans Serif",1);

        /// <summary>
        /// Static, so it goes through the shared instance and not through any particular Design
        /// object.
        /// </summary>
        public static Font TextFont
        {
            get { return instance.textFont; }
            set { instance.textFont = value; }
        }

        public Color TextColor
        {
            // The getter only works while textBrush is a SolidBrush, which the setter keeps true.
            get { return ((SolidBrush)instance.textBrush).Color; }
            set { instance.textBrush = new SolidBrush(value); }
        }
        public Color NodeColor
        {
            get { return ((SolidBrush)instance.nodeBrush).Color; }
            set { instance.nodeBrush = new SolidBrush(value); }
        }
        public Color LineColor
        {
            get { return instance.linePen.Color; }
            set { instance.linePen = new Pen(value); }
        }

        protected Design(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
		{
		   // The setters below write into the shared instance; the first Design read becomes it.
		   if (instance == null) instance = this;
		   // Width, Height and bgColor are set on this object, while the color and font setters
		   // write to the shared instance. If a Design already exists, the two can end up as
		   // different objects.
		   Width = info.GetInt32("Width");
		   Height = info.GetInt32("Height");
		   TextColor = (Color)info.GetValue("TextColor",typeof(Color));
		   NodeColor = (Color)info.GetValue("NodeColor", typeof(Color));
		   LineColor = (Color)info.GetValue("LineColor", typeof(Color));
		   bgColor = (Color)info.GetValue("BGColor", typeof(Color));
		   TextFont = (Font) info.GetValue("textFont", typeof(Font));
		}
		  
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) 
		{
			// These keys must match the names read in the deserializing constructor, or loading
			// fails.
			info.AddValue("Width", Width);
			info.AddValue("Height", Height);
			info.AddValue("TextColor", TextColor, typeof(Color));
			info.AddValue("NodeColor", NodeColor, typeof(Color));
			info.AddValue("LineColor", LineColor, typeof(Color));
			info.AddValue("BGColor", bgColor, typeof(Color));
			info.AddValue("textFont", TextFont, typeof(Font));
		}

		protected Design(){}

    }

    /// <summary>
    /// Lets a settings file name only the types that a saved Design holds.
    /// </summary>
    class DesignBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// The assembly name is ignored, and only the full type name is matched against this fixed
        /// list. Any other type stops loading with a SerializationException that names it.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in new Type[] { typeof(Design), typeof(Color), typeof(Font), typeof(FontStyle), typeof(GraphicsUnit) })
                if (type.FullName == typeName)
                    return type;
            throw new System.Runtime.Serialization.SerializationException(typeName);
        }
    }

    /// <summary>
    ///  Wrapper class for the tree drawing form. Mainly used for dynamic invocation.
    /// </summary>
    public class VisualBinTree<T> where T : System.IConvertible
    {
        /// <summary>
        /// Keeps the last form opened by DrawTree, so GetTree can still reach its tree after the
        /// dialog closes.
        /// </summary>
        static Form1<T> frm = null;

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
		public static void DrawTree(BinNode<T> bt)
        {
            VisualBinTree<T>.frm = new Form1<T>(bt);
            // Modal, so DrawTree returns only when the user closes the form.
            frm.ShowDialog();
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
		public static void DrawTree()
        {
            DrawTree(null);
        }

	    /// <summary>
	    /// Returns the tree held by the last drawing form.
	    /// </summary>
	    /// <returns>current Btree drawn or null if no tree is draw</returns>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
		public static BinNode<T> GetTree()
		{
			// shoud not be used, but is available in design test situations
		  if (frm == null) return null;
		  else return frm.Bt;
		}

    }

    /// <summary>
    /// A form with labels for index order scanning of trees
    /// </summary>
    public class ScanForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		public ScanForm()
		{
            InitializeComponent();
			// Passes the client height (280 after InitializeComponent) to a static field that
			// every ScanPannelUC shares.
			ScanPannelUC.FormHeight = ClientSize.Height;
		}

        public ScanPannelUC StartOrderPanel
        {
            get
            {
                return startOrderPanel;
            }
        }

        public ScanPannelUC EndOrderPanel
        {
            get
            {
                return endOrderPanel;
            }
        }

        public ScanPannelUC InOrderPanel
        {
            get
            {
                return inOrderPanel;
            }
        }

        public ScanPannelUC LevelOrderPanel
        {
            get
            {
                return levelOrderPanel;
            }
        }

        /// <summary>
        /// All four panels start hidden. The caller shows the ones it fills through the public
        /// properties.
        /// </summary>
        private ScanPannelUC startOrderPanel;
        private ScanPannelUC inOrderPanel;
        private ScanPannelUC endOrderPanel;
        private ScanPannelUC levelOrderPanel;

		private void InitializeComponent()
		{
			this.levelOrderPanel = new ScanPannelUC();
			this.endOrderPanel = new ScanPannelUC();
			this.inOrderPanel = new ScanPannelUC();
			this.startOrderPanel = new ScanPannelUC();
			this.SuspendLayout();
			// 
			// levelOrderPanel
			// 
			this.levelOrderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.levelOrderPanel.Location = new System.Drawing.Point(0, 210);
			this.levelOrderPanel.Name = "levelOrderPanel";
			this.levelOrderPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.levelOrderPanel.Size = new System.Drawing.Size(571, 70);
			this.levelOrderPanel.TabIndex = 4;
			this.levelOrderPanel.Visible = false;
			// 
			// endOrderPanel
			// 
			this.endOrderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.endOrderPanel.Location = new System.Drawing.Point(0, 140);
			this.endOrderPanel.Name = "endOrderPanel";
			this.endOrderPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.endOrderPanel.Size = new System.Drawing.Size(571, 70);
			this.endOrderPanel.TabIndex = 3;
			this.endOrderPanel.Visible = false;
			// 
			// inOrderPanel
			// 
			this.inOrderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.inOrderPanel.Location = new System.Drawing.Point(0, 70);
			this.inOrderPanel.Name = "inOrderPanel";
			this.inOrderPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.inOrderPanel.Size = new System.Drawing.Size(571, 70);
			this.inOrderPanel.TabIndex = 2;
			this.inOrderPanel.Visible = false;
			// 
			// startOrderPanel
			// 
			this.startOrderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.startOrderPanel.Location = new System.Drawing.Point(0, 0);
			this.startOrderPanel.Name = "startOrderPanel";
			this.startOrderPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.startOrderPanel.Size = new System.Drawing.Size(571, 70);
			this.startOrderPanel.TabIndex = 0;
			this.startOrderPanel.Visible = false;
			// 
			// ScanForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(571, 280);
			this.Controls.Add(this.levelOrderPanel);
			this.Controls.Add(this.endOrderPanel);
			this.Controls.Add(this.inOrderPanel);
			this.Controls.Add(this.startOrderPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "ScanForm";
			this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.Text = "תוצאות הסריקה על העץ:";
			this.ResumeLayout(false);

		}	
	}

}
