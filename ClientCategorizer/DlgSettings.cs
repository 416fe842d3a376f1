using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// The relevance threshold, in percent.
    /// </summary>
    public class DlgSettings : Form
    {
        private NumericUpDown numericThreshold;

        public DlgSettings(int threshold)
        {
            // Minimum and Maximum are assigned before Value in the initializer. A threshold
            // outside 0 to 100 makes the Value setter throw ArgumentOutOfRangeException.
            numericThreshold = new NumericUpDown { Location = new Point(150, 12), Size = new Size(60, 20), Minimum = 0, Maximum = 100, Value = threshold };
            Button buttonOK = new Button { Text = "OK", Location = new Point(54, 50), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(135, 50), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Relevance threshold (%):", Location = new Point(10, 15), AutoSize = true },
                                              numericThreshold, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = "Relevance Settings";
            ClientSize = new Size(222, 86);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public int Threshold
        {
            // Read after ShowDialog returns; the value always lies within the 0 to 100 range set
            // above.
            get { return (int)numericThreshold.Value; }
        }
    }
}
