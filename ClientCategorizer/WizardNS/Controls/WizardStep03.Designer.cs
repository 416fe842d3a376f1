namespace WizardNS.Controls
{
	partial class WizardStep03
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
			this.label1 = new System.Windows.Forms.Label();
			this.m_nameCategory = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_description = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_listModelDocs = new System.Windows.Forms.ListBox();
			this.buttonAddDocs = new System.Windows.Forms.Button();
			this.buttonRemoveDocs = new System.Windows.Forms.Button();
			this.groupBoxMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxMain
			// 
			this.groupBoxMain.Controls.Add(this.buttonRemoveDocs);
			this.groupBoxMain.Controls.Add(this.buttonAddDocs);
			this.groupBoxMain.Controls.Add(this.m_listModelDocs);
			this.groupBoxMain.Controls.Add(this.label3);
			this.groupBoxMain.Controls.Add(this.m_description);
			this.groupBoxMain.Controls.Add(this.label2);
			this.groupBoxMain.Controls.Add(this.m_nameCategory);
			this.groupBoxMain.Controls.Add(this.label1);
			this.groupBoxMain.Text = "";
			this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation1, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation2, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation3, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.label1, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.m_nameCategory, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.label2, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.m_description, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.label3, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.m_listModelDocs, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.buttonAddDocs, 0);
			this.groupBoxMain.Controls.SetChildIndex(this.buttonRemoveDocs, 0);
			// 
			// buttonNavigation3
			// 
			this.buttonNavigation3.Click += new System.EventHandler(this.OnNavigationButton3);
			// 
			// buttonNavigation2
			// 
			this.buttonNavigation2.Enabled = false;
			this.buttonNavigation2.Click += new System.EventHandler(this.OnNavigationButton2);
			// 
			// buttonNavigation1
			// 
			this.buttonNavigation1.Click += new System.EventHandler(this.OnNavigationButton1);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(35, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(95, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Category name:";
			// 
			// m_nameCategory
			// 
			this.m_nameCategory.Location = new System.Drawing.Point(38, 38);
			this.m_nameCategory.Name = "m_nameCategory";
			this.m_nameCategory.Size = new System.Drawing.Size(190, 20);
			this.m_nameCategory.TabIndex = 0;
			this.m_nameCategory.TextChanged += new System.EventHandler(this.UpdateNext);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(35, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Description:";
			// 
			// m_description
			// 
			this.m_description.Location = new System.Drawing.Point(38, 88);
			this.m_description.Multiline = true;
			this.m_description.Name = "m_description";
			this.m_description.Size = new System.Drawing.Size(190, 110);
			this.m_description.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new System.Drawing.Point(257, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(107, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Model documents:";
			// 
			// m_listModelDocs
			// 
			this.m_listModelDocs.HorizontalScrollbar = true;
			this.m_listModelDocs.Location = new System.Drawing.Point(260, 38);
			this.m_listModelDocs.Name = "m_listModelDocs";
			this.m_listModelDocs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.m_listModelDocs.Size = new System.Drawing.Size(269, 160);
			this.m_listModelDocs.TabIndex = 2;
			// 
			// buttonAddDocs
			// 
			this.buttonAddDocs.Location = new System.Drawing.Point(260, 207);
			this.buttonAddDocs.Name = "buttonAddDocs";
			this.buttonAddDocs.Size = new System.Drawing.Size(75, 23);
			this.buttonAddDocs.TabIndex = 7;
			this.buttonAddDocs.Text = "Add...";
			this.buttonAddDocs.UseVisualStyleBackColor = true;
			this.buttonAddDocs.Click += new System.EventHandler(this.OnAddModelDocs);
			// 
			// buttonRemoveDocs
			// 
			this.buttonRemoveDocs.Location = new System.Drawing.Point(341, 207);
			this.buttonRemoveDocs.Name = "buttonRemoveDocs";
			this.buttonRemoveDocs.Size = new System.Drawing.Size(75, 23);
			this.buttonRemoveDocs.TabIndex = 8;
			this.buttonRemoveDocs.Text = "Remove";
			this.buttonRemoveDocs.UseVisualStyleBackColor = true;
			this.buttonRemoveDocs.Click += new System.EventHandler(this.OnRemoveModelDocs);
			// 
			// WizardStep03
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(534, 361);
			this.GroupBoxMainText = "";
			this.Name = "WizardStep03";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Project Wizard: Step 3";
			this.groupBoxMain.ResumeLayout(false);
			this.groupBoxMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_nameCategory;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_description;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListBox m_listModelDocs;
		private System.Windows.Forms.Button buttonAddDocs;
		private System.Windows.Forms.Button buttonRemoveDocs;
	}
}
