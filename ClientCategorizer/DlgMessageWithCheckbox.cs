/*
 * Shows a modal message with one checkbox and two buttons. The controls are built only when the
 * dialog is first shown, so Message, TextCheckbox, Title and Buttons can be set between
 * construction and ShowDialog. CreateControls stacks the label, checkbox and buttons downward from
 * a 10-pixel margin, grows the client area past a 280 by 100 minimum to fit the message, then
 * centres the buttons. The checkbox is bound to isChecked, so the caller reads the choice from
 * that property after ShowDialog returns.
 */
namespace ClientCategorizer
{
    using System;
    using System.ComponentModel;   
    using System.Drawing;
    using System.Windows.Forms;

    public class DlgMessageWithCheckbox : Form
    {
        #region Fields

        private CheckBox m_Check;
        private Label m_Text;
        private bool isControls;
        private Button btn1;
        private Button btn2;
        private Button btn3;



        #endregion

        #region Properties

        public String Message
        {
            get;
            set;
        }

        public String TextCheckbox
        {
            get;
            set;
        }

        public String Title
        {
            get;
            set;
        }

        /// <summary>
        /// Bound to the checkbox's Checked property in CreateControls; set it before ShowDialog to
        /// preselect the box.
        /// </summary>
        public Boolean isChecked
        {
            get;
            set;
        }

        public MessageBoxButtons Buttons
        {
            get;
            set;
        }



        #endregion

        #region Constructor

        public DlgMessageWithCheckbox(string message, string textCheckBox)
        {
            InitializeComponent();
            Message = message;
            TextCheckbox = textCheckBox;
            Title = Properties.Resources.msgCaption;
            Buttons = MessageBoxButtons.OKCancel;
        }
        #endregion

        private IContainer components;

        #region ShowDialog

        /// <summary>
        /// Hides Form.ShowDialog with new, so a call through a Form reference skips CreateControls.
        /// The isControls flag makes the build happen once, so property changes after the first
        /// show do not reach the controls.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (!isControls)
            {
                isControls = true;
                CreateControls();
            }
            return base.ShowDialog();
        }

        #endregion

        #region Buttons

        private int borderX = 10;
        private int borderY = 10;
        private int buttonX = 75;
        private int buttonY = 23;
        /// <summary>
        /// Margins and button size in pixels; sizeMin is the smallest client area the dialog gets.
        /// </summary>
        private Size sizeMin = new Size(280, 100);

        /// <summary>
        /// btn1 becomes AcceptButton and btn2 CancelButton, so Enter and Esc press them; ButtonsAdd
        /// then sets their text and results.
        /// </summary>
        private void ButtonsCreate()
        {
            btn1 = new Button();
            btn1.DialogResult = DialogResult.OK;
            btn1.Name = "btn1";
            btn1.Size = new Size(buttonX, buttonY);
            btn1.TabIndex = 0;
            btn1.UseVisualStyleBackColor = true;
            Controls.Add(btn1);
            AcceptButton = btn1;
            btn2 = new Button();
            btn2.Name = "btn2";
            btn2.Size = new Size(buttonX, buttonY);
            btn2.TabIndex = 1;
            btn2.UseVisualStyleBackColor = true;
            Controls.Add(btn2);
            CancelButton = btn2;
        }
        /// <summary>
        /// Puts half a button width between the two buttons and centres the pair. Example: 75 * 2 +
        /// 37 = 187, and with a form width of 300, btn1.Left = (300 - 187) / 2 = 56 and btn2.Left =
        /// 56 + 75 + 37 = 168. It reads the form's outer Size, so it has to run after ClientSize is
        /// set.
        /// </summary>
        private void ButtonsCenter()
        {
            Size size = Size;
            int width = buttonX * 2 + buttonX / 2;
            btn1.Left = (size.Width - width) / 2;
            btn2.Left = btn1.Right + buttonX / 2;
        }
        private void ButtonsAdd()
        {
            ButtonsCreate();
            // Only OKCancel and YesNo set text; any other value leaves both buttons as
            // ButtonsCreate made them, with no text.
            switch (Buttons)
            {
                case MessageBoxButtons.OKCancel:
                    btn1.Text = "OK";
                    btn1.DialogResult = DialogResult.OK;
                    btn2.Text = "Cancel";
                    btn2.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNo:
                    btn1.Text = "Yes";
                    btn1.DialogResult = DialogResult.Yes;
                    btn2.Text = "No";
                    btn2.DialogResult = DialogResult.No;
                    break;
            }

        }

        #endregion

        #region CreateControls

        private void CreateControls()
        {
            Int32 top = borderY;
            this.Text = Title;

            m_Text = new Label();
            m_Text.Text = Message;
            m_Text.Location = new Point(borderX, top);
            m_Text.AutoSize = true;
            Controls.Add(m_Text);

            top = top + m_Text.PreferredHeight + borderY * 2;

            m_Check = new CheckBox();
            m_Check.AutoSize = true;
           
            m_Check.Location = new Point(12,top);
            m_Check.Text = TextCheckbox;
            m_Check.UseVisualStyleBackColor = true;
            m_Check.TabIndex = 2;
            // Binds Checked to this form's isChecked property, carrying the preset value into the
            // box and the user's choice back out.
            m_Check.DataBindings.Add("Checked", this, "isChecked");            
            Controls.Add(m_Check);

            top = m_Check.Bottom + borderY / 2;

            ButtonsAdd();
            btn1.Top = top;
            btn2.Top = top;
            

            top = btn1.Bottom + borderY;

            Size size = sizeMin;
            // Example: a message whose preferred width is 300 gives w = 320, which exceeds 280, so
            // the client area widens to 320; the height likewise grows to the buttons' bottom plus
            // a margin whenever that passes 100.
            int w = m_Text.PreferredWidth + borderX * 2;
            int h = btn1.Bottom + borderY;
            if (size.Width < w)
            {
                size.Width = w;
            }
            if (size.Height < h)
            {
                size.Height = h;
            }
            ClientSize = size;
            ButtonsCenter();
        }
        #endregion

        #region InitializeComponent        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DlgMessageWithCheckbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 106);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMessageWithCheckbox";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgMessageWithCheckbox";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
