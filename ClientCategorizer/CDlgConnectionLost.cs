/*
 * Lays out a fixed-size question form in code, with one label and two buttons. Each button's
 * DialogResult closes the form and carries the answer, so the caller reads the choice from the
 * form's DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Tells that the server can't be reached: OK connects again, Cancel stays disconnected.
    /// </summary>
    public class CDlgConnectionLost : Form
    {
        public CDlgConnectionLost()
        {
            Label label = new Label { Text = "The connection to the server is lost.\nDo you want to connect again?", Location = new Point(12, 12), Size = new Size(260, 40) };
            Button buttonOK = new Button { Text = "Reconnect", Location = new Point(116, 60), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(197, 60), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, buttonOK, buttonCancel });
            // Enter triggers Reconnect and Esc triggers Cancel, so the keyboard reaches both
            // answers without a mouse click.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = Properties.Resources.msgCaption;
            ClientSize = new Size(284, 96);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
