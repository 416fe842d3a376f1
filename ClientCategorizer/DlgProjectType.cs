using System.Drawing;
using System.Windows.Forms;
using ServerInterface;

namespace ClientCategorizer
{
    /// <summary>
    /// Choice of the kind of a new project: the user's own categories or predefined topics.
    /// </summary>
    public class DlgProjectType : Form
    {
        private RadioButton radioUser;
        private RadioButton radioTopic;

        public DlgProjectType()
        {
            // Checked by default, so a dialog that is left untouched reports USER.
            radioUser = new RadioButton { Text = "Categories with model documents", Location = new Point(12, 12), Size = new Size(260, 20), Checked = true };
            radioTopic = new RadioButton { Text = "Predefined topics", Location = new Point(12, 36), Size = new Size(260, 20) };
            // The button's DialogResult closes the modal dialog with that result; Escape and the
            // close box give Cancel.
            Button buttonOK = new Button { Text = "OK", Location = new Point(116, 70), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(197, 70), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { radioUser, radioTopic, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = "Project Type";
            ClientSize = new Size(284, 106);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Any value other than TOPIC selects the user option, and the getter then reads USER.
        /// </summary>
        public TYPE_PROJECT TypeProject
        {
            get { return radioTopic.Checked ? TYPE_PROJECT.TOPIC : TYPE_PROJECT.USER; }
            set { radioTopic.Checked = value == TYPE_PROJECT.TOPIC; radioUser.Checked = !radioTopic.Checked; }
        }
    }
}
