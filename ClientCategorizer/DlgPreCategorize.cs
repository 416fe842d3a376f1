/*
 * Asks the user where to add a set of model documents, listing each document with its best
 * category and showing the start category in a short label. The list is filled on Load from
 * ColCategoriInformation. The buttons close the dialog by setting DialogResult: Yes for Add to
 * Recommended, No for Add to Chosen, Cancel for Cancel.
 */
namespace ClientCategorizer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Collections.Generic;

    public class DlgPreCategorize : Form
    {                    
        private IContainer components;
        private Label label1;
        private Label labelNameOfCategory;
        private Button btnAddToRecomended;
        private Button btnAddToStart;
        private Button btnCancel;
        private ListView listView1;
        private ColumnHeader FileName;
        private ColumnHeader BestCategory;
        private ToolTip toolTip1;
        
        
        public System.String StartCategory
        {
            get;
            private set;
        }

    
        public List<CategorizedInformation> ColCategoriInformation
        {
            get;
            private set;
        }

             
        public DlgPreCategorize(String startCategory, List<CategorizedInformation> cInformation)
        {
            InitializeComponent();
            StartCategory = startCategory;
            SetStartCategory(StartCategory);            
            this.ColCategoriInformation = cInformation;
        }

        /// <summary>
        /// Estimates how many characters fit by dividing the label width by the font size, then
        /// trims the name and appends "..". Example: width 81 and font size 8.25 give 9.82, rounded
        /// to 10, so charMax is 9 and a longer name shows its first 9 characters plus "..". A name
        /// too short for Remove, or a null name, makes it throw, and the catch shows the name
        /// unchanged.
        /// </summary>
        private void SetStartCategory(string startCategory)
        {
            float charWidth = labelNameOfCategory.Size.Width/( labelNameOfCategory.Font.Size);
            int charMax = Convert.ToInt32( charWidth ) -1;        
            String newNameCategory;            
            try
            {
                newNameCategory = startCategory.Remove(charMax) + "..";
                labelNameOfCategory.Text = newNameCategory;
            }
            catch (Exception)
            {
                labelNameOfCategory.Text = startCategory;
                
            }        
           
        }
        private void button3_Click(object sender, EventArgs e)
        {
             DialogResult = DialogResult.Cancel;     
        }

        private void button1_Click(object sender, EventArgs e)
        {
             DialogResult = DialogResult.Yes; 
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Fills the list from ColCategoriInformation, one row per entry with the file name and the
        /// name looked up for its best category id. An empty collection disables both add buttons,
        /// leaving only Cancel enabled.
        /// </summary>
        public void ShowInformation(List<CategorizedInformation> cInformation)
        {
            listView1.Items.Clear();
            if (ColCategoriInformation.Count > 0)
            {
                foreach (CategorizedInformation info in ColCategoriInformation)
                {
                    String docName = info.FileName;
                    int idBestCategory = info.BestCategory.IdCategory;
                    String nameBestCategory = CategorizedInformation.GetNameCategory(idBestCategory);

                    ListViewItem i = new ListViewItem(docName);
                    i.SubItems.Add(nameBestCategory);
                    listView1.Items.Add(i);
                    btnAddToRecomended.Enabled = true;
                    btnAddToStart.Enabled = true;
                
                }
            
            }
            else
            {
                btnAddToRecomended.Enabled = false;
                btnAddToStart.Enabled = false;
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        public void DlgPreCategorize_Load(object sender, EventArgs e)
        {
            ShowInformation(ColCategoriInformation);
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPreCategorize));
            this.label1 = new System.Windows.Forms.Label();
            this.labelNameOfCategory = new System.Windows.Forms.Label();
            this.btnAddToRecomended = new System.Windows.Forms.Button();
            this.btnAddToStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.BestCategory = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(329, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "You are about to add the following model documents to the category";
            // 
            // labelNameOfCategory
            // 
            this.labelNameOfCategory.Location = new System.Drawing.Point(335, 9);
            this.labelNameOfCategory.Name = "labelNameOfCategory";
            this.labelNameOfCategory.Size = new System.Drawing.Size(81, 13);
            this.labelNameOfCategory.TabIndex = 2;
            this.labelNameOfCategory.Text = "label2";
            // 
            // btnAddToRecomended
            // 
            this.btnAddToRecomended.Location = new System.Drawing.Point(12, 251);
            this.btnAddToRecomended.Name = "btnAddToRecomended";
            this.btnAddToRecomended.Size = new System.Drawing.Size(125, 23);
            this.btnAddToRecomended.TabIndex = 3;
            this.btnAddToRecomended.Text = "Add to Recommended";
            this.toolTip1.SetToolTip(this.btnAddToRecomended, "Add to Recommended Category");
            this.btnAddToRecomended.UseVisualStyleBackColor = true;
            this.btnAddToRecomended.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnAddToStart
            // 
            this.btnAddToStart.Location = new System.Drawing.Point(143, 251);
            this.btnAddToStart.Name = "btnAddToStart";
            this.btnAddToStart.Size = new System.Drawing.Size(153, 23);
            this.btnAddToStart.TabIndex = 4;
            this.btnAddToStart.Text = "Add to Chosen";
            this.toolTip1.SetToolTip(this.btnAddToStart, "Add to Chosen Category");
            this.btnAddToStart.UseVisualStyleBackColor = true;
            this.btnAddToStart.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(303, 251);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel ");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button3_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileName,
            this.BestCategory});
            this.listView1.Location = new System.Drawing.Point(12, 35);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(404, 187);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // FileName
            // 
            this.FileName.Text = "Document name";
            this.FileName.Width = 260;
            // 
            // BestCategory
            // 
            this.BestCategory.Text = "Best Category";
            this.BestCategory.Width = 140;
            // 
            // DlgPreCategorize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 277);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddToStart);
            this.Controls.Add(this.btnAddToRecomended);
            this.Controls.Add(this.labelNameOfCategory);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DlgPreCategorize";
            this.Text = "Model Document Category Adviser";
            this.Load += new System.EventHandler(this.DlgPreCategorize_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }


	
}
