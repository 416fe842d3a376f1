namespace WizardNS
{
    partial class WizardBase
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxMain = new System.Windows.Forms.GroupBox();
            this.buttonNavigation3 = new System.Windows.Forms.Button();
            this.buttonNavigation2 = new System.Windows.Forms.Button();
            this.buttonNavigation1 = new System.Windows.Forms.Button();
            this.buttonArray1 = new Microsoft.VisualBasic.Compatibility.VB6.ButtonArray(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            this.groupBoxMain.Controls.Add(this.buttonNavigation3);
            this.groupBoxMain.Controls.Add(this.buttonNavigation2);
            this.groupBoxMain.Controls.Add(this.buttonNavigation1);
            this.groupBoxMain.Location = new System.Drawing.Point(0, 92);
            this.groupBoxMain.Name = "groupBoxMain";
            this.groupBoxMain.Size = new System.Drawing.Size(542, 280);
            this.groupBoxMain.TabIndex = 0;
            this.groupBoxMain.TabStop = false;
            this.groupBoxMain.Text = "groupBox1";
            // 
            // buttonNavigation3
            // 
            this.buttonNavigation3.Location = new System.Drawing.Point(454, 246);
            this.buttonNavigation3.Name = "buttonNavigation3";
            this.buttonNavigation3.Size = new System.Drawing.Size(75, 23);
            this.buttonNavigation3.TabIndex = 2;
            this.buttonNavigation3.Text = "Cancel";
            this.buttonNavigation3.UseVisualStyleBackColor = true;
            // 
            // buttonNavigation2
            // 
            this.buttonNavigation2.Location = new System.Drawing.Point(357, 246);
            this.buttonNavigation2.Name = "buttonNavigation2";
            this.buttonNavigation2.Size = new System.Drawing.Size(75, 23);
            this.buttonNavigation2.TabIndex = 1;
            this.buttonNavigation2.Text = "Next >";
            this.buttonNavigation2.UseVisualStyleBackColor = true;
            // 
            // buttonNavigation1
            // 
            this.buttonNavigation1.Location = new System.Drawing.Point(260, 246);
            this.buttonNavigation1.Name = "buttonNavigation1";
            this.buttonNavigation1.Size = new System.Drawing.Size(75, 23);
            this.buttonNavigation1.TabIndex = 0;
            this.buttonNavigation1.Text = "< Back";
            this.buttonNavigation1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = WizardNS.Properties.Resources.header3;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(534, 86);
            this.panel1.TabIndex = 0;
            // 
            // WizardBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 361);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxMain);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(550, 400);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 400);
            this.Name = "WizardBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WizardBase";
            this.groupBoxMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.GroupBox groupBoxMain;
        protected Microsoft.VisualBasic.Compatibility.VB6.ButtonArray buttonArray1;
        protected System.Windows.Forms.Button buttonNavigation3;
        protected System.Windows.Forms.Button buttonNavigation2;
        protected System.Windows.Forms.Button buttonNavigation1;
    }
}
