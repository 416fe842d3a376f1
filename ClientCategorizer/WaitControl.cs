using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ClientCategorizer
{
    /// <summary>
    /// Простой элемент UserControl без строк заголовка и меню, в обрамлении рамки, с сообщением, 
    /// выводимым в правой части и gif-картинкой в левой части, которая представляет анимированную 
    /// картинку, например, с изображением сигнальных колец. Элемент используется для информирования 
    /// пользователей об ожидаемых задержках в работе какой-либо функции. Этот элемент легко вставить 
    /// в любую форму или добавить программными средствами.
    /// </summary>
    public class WaitControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected override void Dispose (bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose (disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.labelMessage = new System.Windows.Forms.Label();
			this.gifLoading = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.gifLoading)).BeginInit();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelMessage.Location = new System.Drawing.Point(60, 14);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(79, 20);
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = "Working...";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// gifLoading
			// 
			this.gifLoading.Image = global::ClientCategorizer.Properties.Resources.loading2;
			this.gifLoading.Location = new System.Drawing.Point(13, 8);
			this.gifLoading.Name = "gifLoading";
			this.gifLoading.Size = new System.Drawing.Size(35, 35);
			this.gifLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.gifLoading.TabIndex = 2;
			this.gifLoading.TabStop = false;
			// 
			// WaitControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.gifLoading);
			this.Controls.Add(this.labelMessage);
			this.Name = "WaitControl";
			this.Size = new System.Drawing.Size(202, 50);
			((System.ComponentModel.ISupportInitialize)(this.gifLoading)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
        #region Member variables
        /// <summary> 
        /// Required member variable.
        /// </summary>
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.PictureBox gifLoading;

        #endregion

        private Form _parent;

        public WaitControl()
        {
            
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
        }



        /// <summary>
        /// Значение текста сообщения. Ширина элемента меняется в соответствии с числом символов
        /// в значении.
        /// </summary>
        public string Message
        {
            set
            {

                // Record the label's width before the text changes. With AutoSize on, the label
                // resizes to the new text, and the panel width changes by the same amount. For
                // example, if the label goes from 79 to 139 pixels, a 202-wide panel becomes 262.
                int oldLabelWidth = this.labelMessage.Width;
                this.labelMessage.Text = value;
                this.ClientSize = new Size(this.ClientSize.Width - oldLabelWidth + this.labelMessage.Width, this.ClientSize.Height);
            }
        }

        /// <summary>
        /// Добавить UserControl-control к форме. Событие Resize используется для ориентации 
        /// элемента на Constructor-форме.
        /// </summary>
        public void AddToForm(Form parent)
        {
            this._parent = parent;
            // _parent must be set first, because align reads its size.
            this.align(); //Определить первона-чальную ориентацию элемента на Constructor-форме
            parent.Resize += new EventHandler(this.parent_Resize);
            parent.Controls.Add(this);
            // Brings the panel above controls the form already contains.
            this.BringToFront();
        }

        /// <summary>
        /// Открепить UserControl-control от формы.
        /// </summary>
        public void RemoveFromForm()
        {
            // Only valid after AddToForm, because _parent is null otherwise. Removing the handler
            // stops the old form from re-centring a detached control.
            this._parent.Resize -= new EventHandler(this.parent_Resize);
            this._parent.Controls.Remove(this);
            this._parent = null;
        }

        /// <summary>
        /// Определить ориентацию элемента на Constructor-форме, центрируя его.
        /// </summary>
        private void align()
        {
            // Integer division centres the panel. For example, an 800-wide form and a 202-wide
            // panel give x = 299. If the form is smaller than the panel, the result is negative.
            this.Location = new Point((this._parent.ClientSize.Width - this.Width) / 2, (this._parent.ClientSize.Height - this.Height) / 2);
        }

        private void parent_Resize(object sender, EventArgs e)
        {
            this.align();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // DrawRectangle covers width + 1 pixels, so subtracting 1 keeps the frame inside the
            // client area.
            e.Graphics.DrawRectangle(SystemPens.ControlText, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
        }


        /// <summary>
        /// Вставить сообщение в общий элемент WaitControl-control, добавить его на нужную форму, 
        /// переместить элемент на передний план, отобразить его на экране.
        /// </summary>
        public void ShowOnOwner(Form owner, string message)
        {
            _waitControl.Message = message;
            _waitControl.AddToForm(owner);
        }

		/// <summary>
		/// Открепить элемент WaitControl-control от отображаемой формы, убрать его с экрана.
		/// </summary>
		public void RemoveFromOwner()
		{
			_waitControl.RemoveFromForm();
		}

        /// <summary>
        /// ShowOnOwner and RemoveFromOwner always act on this one shared instance, not on the
        /// instance they are called through.
        /// </summary>
        private static WaitControl _waitControl = new WaitControl();
    }
}
