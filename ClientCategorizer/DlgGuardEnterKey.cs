using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Registration name and key: OK ends the dialog only when the server installs the key.
    /// </summary>
    public class DlgGuardEnterKey : Form
    {
        private readonly TextBox textName;
        private readonly TextBox textKey;

        public DlgGuardEnterKey()
        {
            textName = new TextBox { Location = new Point(80, 12), Size = new Size(192, 20) };
            textKey = new TextBox { Location = new Point(80, 40), Size = new Size(192, 20) };
            Button buttonOK = new Button { Text = "OK", Location = new Point(116, 72), Size = new Size(75, 25) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(197, 72), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            buttonOK.Click += OnOK;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Name:", Location = new Point(12, 15), Size = new Size(64, 20) }, textName,
                new Label { Text = "Key:", Location = new Point(12, 43), Size = new Size(64, 20) }, textKey,
                buttonOK, buttonCancel
            });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = "Enter Key";
            ClientSize = new Size(284, 108);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void OnOK(object sender, EventArgs e)
        {
            if (Protection.InstallKey(textName.Text.Trim(), textKey.Text.Trim()))
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show("The key is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
