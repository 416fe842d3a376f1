using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Activation key entry: OK ends the dialog only when the licence service accepts the key for
    /// this computer.
    /// </summary>
    public class DlgEnterKey : Form
    {
        private readonly TextBox textKey;

        public DlgEnterKey()
        {
            Label label = new Label { Text = "Activation key:", Location = new Point(12, 12), Size = new Size(260, 20) };
            textKey = new TextBox { Location = new Point(12, 34), Size = new Size(260, 20) };
            Button buttonOK = new Button { Text = "OK", Location = new Point(116, 64), Size = new Size(75, 25) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(197, 64), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            buttonOK.Click += OnOK;
            Controls.AddRange(new Control[] { label, textKey, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = "Activation";
            ClientSize = new Size(284, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void OnOK(object sender, EventArgs e)
        {
            try
            {
                ProtectionData data = new ProtectionData(textKey.Text.Trim(), FormTopLevel.GetMACAddress2(), "false", DateTime.Now.ToString());
                if (ProtectionRequests.addKeyRequest(data))
                    DialogResult = DialogResult.OK;
            }
            catch (WebException)
            {
                MessageBox.Show("Please connect to the Internet to activate the program.");
            }
        }
    }
}
