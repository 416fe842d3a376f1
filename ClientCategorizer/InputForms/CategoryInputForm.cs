using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer.InputForms
{
    /// <summary>
    /// Name and description of a category. OK closes the dialog only when the validator it was
    /// given accepts the name.
    /// </summary>
    public class CategoryInputForm : Form
    {
        private Func<string, int, bool> validator;
        private TextBox textName;
        private TextBox textDescription;

        public CategoryInputForm(Func<string, int, bool> validator_)
        {
            validator = validator_;
            // Stays -1 when adding, so the validator gets no existing category to exempt.
            IdCategory = -1;

            textName = new TextBox { Location = new Point(90, 12), Size = new Size(250, 20), Name = "textName" };
            textDescription = new TextBox { Location = new Point(90, 40), Size = new Size(250, 60), Multiline = true, Name = "textDescription" };
            // OK has no DialogResult of its own: the dialog stays open until OnOK sets one, so a
            // rejected name leaves it showing.
            Button buttonOK = new Button { Text = "OK", Location = new Point(184, 112), Size = new Size(75, 25), Name = "buttonOK" };
            // Cancel, and Escape through CancelButton, close the dialog without consulting the
            // validator.
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(265, 112), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            buttonOK.Click += OnOK;
            Controls.AddRange(new Control[] {
                new Label { Text = "Name:", Location = new Point(10, 15), AutoSize = true }, textName,
                new Label { Text = "Description:", Location = new Point(10, 43), AutoSize = true }, textDescription,
                buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(352, 148);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string NameCateg
        {
            get { return textName.Text; }
            set { textName.Text = value; }
        }

        public string Description
        {
            get { return textDescription.Text; }
            set { textDescription.Text = value; }
        }

        /// <summary>
        /// The category being edited, so the validator lets it keep its own name.
        /// </summary>
        public int IdCategory { get; set; }

        private void OnOK(object sender, EventArgs e)
        {
            // The text is passed untrimmed, and an empty name reaches the validator too.
            if (validator(NameCateg, IdCategory))
                DialogResult = DialogResult.OK;
        }
    }
}
