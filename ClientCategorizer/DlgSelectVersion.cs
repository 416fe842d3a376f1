using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// The program is not activated yet: OK activates the full version with a key, No the trial
    /// version, Cancel leaves the program.
    /// </summary>
    public class DlgSelectVersion : Form
    {
        /// <summary>
        /// The caller reads only the ShowDialog result. Full gives OK, Trial gives No, and Escape
        /// or the close box give Cancel.
        /// </summary>
        public DlgSelectVersion()
        {
            Label label = new Label { Text = "The program is not activated.\nChoose the version to activate.", Location = new Point(12, 12), Size = new Size(260, 40) };
            Button buttonFull = new Button { Text = "Full", Location = new Point(35, 60), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonTrial = new Button { Text = "Trial", Location = new Point(116, 60), Size = new Size(75, 25), DialogResult = DialogResult.No };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(197, 60), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, buttonFull, buttonTrial, buttonCancel });
            // Enter chooses the full version.
            AcceptButton = buttonFull;
            CancelButton = buttonCancel;
            Text = "Activation";
            ClientSize = new Size(284, 96);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
