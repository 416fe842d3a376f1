using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// A licence message: OK closes it, Yes goes on to key entry.
    /// </summary>
    public class DlgGuard : Form
    {
        public DlgGuard(string message, string caption)
        {
            Label label = new Label { Text = message, Location = new Point(12, 12), Size = new Size(260, 60) };
            Button buttonOK = new Button { Text = "OK", Location = new Point(116, 80), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonKey = new Button { Text = "Enter Key...", Location = new Point(197, 80), Size = new Size(75, 25), DialogResult = DialogResult.Yes };
            Controls.AddRange(new Control[] { label, buttonOK, buttonKey });
            AcceptButton = CancelButton = buttonOK;
            Text = caption;
            ClientSize = new Size(284, 116);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
