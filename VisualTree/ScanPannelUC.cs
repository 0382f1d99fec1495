using System.ComponentModel;
using System.Windows.Forms;

namespace VisualTree
{
    /// <summary>
    /// One scan result in the ScanForm: shows its Text, and shows itself only while the Text is
    /// not empty.
    /// </summary>
    public class ScanPannelUC : UserControl
    {
        /// <summary>
        /// Client height of the ScanForm, set by its constructor.
        /// </summary>
        public static int FormHeight;

        private Label label;

        public ScanPannelUC()
        {
            label = new Label();
            label.Dock = DockStyle.Fill;
            Controls.Add(label);
        }

        [Browsable(true)]
        public override string Text
        {
            get { return label.Text; }
            set
            {
                label.Text = value;
                Visible = value != "";
            }
        }
    }
}
