using System.Windows.Forms;
using ClientCategorizer.Properties;

namespace ClientCategorizer
{
	public class CDlgResizableLabel : Form
	{
		protected int widthLabelMax = 400;

		protected void InitializeLabelText(Label label, string text)
		{
			// Init form global characteristics
			this.MinimumSize = new System.Drawing.Size(this.Size.Width, this.Size.Height);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Padding = new Padding(this.Padding.Left, this.Padding.Top, 10, this.Padding.Bottom);

			// Text label creation
			label.AutoSize = true;
			label.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
			// A height of 0 leaves the height unlimited, so long text wraps at widthLabelMax and
			// grows downward.
			label.MaximumSize = new System.Drawing.Size(this.widthLabelMax, 0);
			label.Text = "";
			// The empty label's height is the one-line baseline; only the extra height is added,
			// e.g. 13 to 39 adds 26.
			int defaultHeight = label.PreferredHeight;
			label.Text = text;
			int currHeight = label.PreferredHeight;
			if (currHeight > defaultHeight)
			{
				this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width,
					this.MinimumSize.Height + (currHeight - defaultHeight));
			}
		}

		/// <summary>
		/// The button chosen in the result dialogs (CDlgFileDuplicate, CDlgOverwrite,
		/// CDlgFileCopyError); closing the dialog any other way reads as AR_CANCEL.
		/// </summary>
		internal ACTION_RESULT_COPY action = ACTION_RESULT_COPY.AR_CANCEL;

		/// <summary>
		/// Lays out the message and, below it, one button per answer; a button stores its answer
		/// in action and closes the dialog.
		/// </summary>
		private protected void InitializeMessage(string message, params (string text, ACTION_RESULT_COPY answer)[] buttons)
		{
			SetMessageStyles();
			this.ClientSize = new System.Drawing.Size(buttons.Length * 87 + 12, 80);
			Label label = new Label();
			label.Location = new System.Drawing.Point(12, 12);
			this.Controls.Add(label);
			InitializeLabelText(label, message);
			for (int i = 0; i < buttons.Length; i++)
			{
				ACTION_RESULT_COPY answer = buttons[i].answer;
				Button button = new Button();
				button.Text = buttons[i].text;
				button.Location = new System.Drawing.Point(12 + i * 87, label.Bottom + 16);
				button.DialogResult = answer == ACTION_RESULT_COPY.AR_CANCEL ? DialogResult.Cancel : DialogResult.OK;
				button.Click += (sender, e) => action = answer;
				this.Controls.Add(button);
				if (answer == ACTION_RESULT_COPY.AR_CANCEL)
					this.CancelButton = button;
			}
		}

		protected void SetMessageStyles()
		{
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Text = ClientCategorizer.Properties.Resources.msgCaption;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
		}
	}
}
