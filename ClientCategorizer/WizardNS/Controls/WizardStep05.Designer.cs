namespace WizardNS.Controls
{
    partial class WizardStep05
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.databaseInfoLabel = new System.Windows.Forms.Label();
            this.modelDocsInfoLabel = new System.Windows.Forms.Label();
            this.categoriesInfoLabel = new System.Windows.Forms.Label();
            this.labelNextAction = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            this.groupBoxMain.Controls.Add(this.label2);
            this.groupBoxMain.Controls.Add(this.labelNextAction);
            this.groupBoxMain.Controls.Add(this.modelDocsInfoLabel);
            this.groupBoxMain.Controls.Add(this.categoriesInfoLabel);
            this.groupBoxMain.Controls.Add(this.databaseInfoLabel);
            this.groupBoxMain.Text = "";
            this.groupBoxMain.Controls.SetChildIndex(this.databaseInfoLabel, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.categoriesInfoLabel, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.modelDocsInfoLabel, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation1, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation2, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation3, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.labelNextAction, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.label2, 0);
            // 
            // buttonNavigation3
            // 
            this.buttonNavigation3.Text = "Finish";
            this.buttonNavigation3.Click += new System.EventHandler(this.OnNavigationButton3);
            // 
            // buttonNavigation2
            // 
            this.buttonNavigation2.Click += new System.EventHandler(this.OnNavigationButton2);
            // 
            // buttonNavigation1
            // 
            this.buttonNavigation1.Click += new System.EventHandler(this.OnNavigationButton1);
            // 
            // databaseInfoLabel
            // 
            this.databaseInfoLabel.AutoSize = true;
            this.databaseInfoLabel.Location = new System.Drawing.Point(35, 25);
            this.databaseInfoLabel.Name = "databaseInfoLabel";
            this.databaseInfoLabel.Size = new System.Drawing.Size(199, 13);
            this.databaseInfoLabel.TabIndex = 3;
            this.databaseInfoLabel.Text = "You have successfully created a project ";
            // 
            // modelDocsInfoLabel
            // 
            this.modelDocsInfoLabel.AutoSize = true;
            this.modelDocsInfoLabel.Location = new System.Drawing.Point(35, 75);
            this.modelDocsInfoLabel.Name = "modelDocsInfoLabel";
            this.modelDocsInfoLabel.Size = new System.Drawing.Size(120, 13);
            this.modelDocsInfoLabel.TabIndex = 5;
            this.modelDocsInfoLabel.Text = "Model documents, total:";
            // 
            // categoriesInfoLabel
            // 
            this.categoriesInfoLabel.AutoSize = true;
            this.categoriesInfoLabel.Location = new System.Drawing.Point(35, 50);
            this.categoriesInfoLabel.Name = "categoriesInfoLabel";
            this.categoriesInfoLabel.Size = new System.Drawing.Size(86, 13);
            this.categoriesInfoLabel.TabIndex = 4;
            this.categoriesInfoLabel.Text = "Categories, total:";
            // 
            // labelNextAction
            // 
            this.labelNextAction.AutoSize = true;
            this.labelNextAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNextAction.Location = new System.Drawing.Point(35, 158);
            this.labelNextAction.Name = "labelNextAction";
            this.labelNextAction.Size = new System.Drawing.Size(193, 13);
            this.labelNextAction.TabIndex = 6;
            this.labelNextAction.Text = "Click «Next» to create more categories.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(35, 184);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(151, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Click «Finish» to close wizard. ";
            // 
            // WizardStep05
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 361);
            this.GroupBoxMainText = "";
            this.Name = "WizardStep05";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Project Wizard: Step 5";
            this.VisibleChanged += new System.EventHandler(this.WizardStep05_VisibleChanged);
            this.groupBoxMain.ResumeLayout(false);
            this.groupBoxMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label databaseInfoLabel;
        private System.Windows.Forms.Label modelDocsInfoLabel;
        private System.Windows.Forms.Label categoriesInfoLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelNextAction;
    }
}
