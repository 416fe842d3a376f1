/*
 * Builds a small fixed-size dialog whose label joins the resource caption, the running assembly's
 * version and the connection state the caller passes in. A single OK button closes it. The static
 * helper only hands on the default browser path from gl.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Common;

namespace ClientCategorizer
{
    /// <summary>
    /// Program name, version and whether the server is connected.
    /// </summary>
    public class About : Form
    {
        public About(bool isConnected)
        {
            // The version comes from the executing assembly, so it is this client's version and
            // not the server's. The two \n break the label into three lines.
            string text = string.Format("{0}\nVersion {1}\nServer: {2}", Properties.Resources.msgCaption,
                Assembly.GetExecutingAssembly().GetName().Version, isConnected ? "connected" : "not connected");
            Button buttonOK = new Button { Text = "OK", Location = new Point(197, 80), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { new Label { Text = text, Location = new Point(12, 12), Size = new Size(260, 60) }, buttonOK });
            // One button is both AcceptButton and CancelButton, so Enter and Esc both close the
            // dialog with DialogResult.OK.
            AcceptButton = CancelButton = buttonOK;
            Text = "About";
            ClientSize = new Size(284, 116);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public static string GetDefaultBrowserPath()
        {
            return gl.GetPathDefaultBrowser();
        }
    }
}
