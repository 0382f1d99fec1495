/*
 * Builds a fixed-size dialog in code. A centred label shows the program name with its assembly
 * version, above an OK button that closes the dialog with DialogResult.OK, also on Enter.
 */
using System.Windows.Forms;

namespace VisualTree
{
    /// <summary>
    /// Names the program and its version; OK closes it.
    /// </summary>
    internal class AboutBox1 : Form
    {
        public AboutBox1()
        {
            Label label = new Label();
            label.Text = "VisualTree " + typeof(AboutBox1).Assembly.GetName().Version;
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;

            // The label is added first so it is docked last and fills the space the bottom-docked
            // button leaves.
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new System.Drawing.Size(300, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "אודות";
        }
    }
}
