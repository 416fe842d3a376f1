/*
 * Lets the user choose between predefined and self-made categories and records the choice in the
 * shared info object before stepNext is called. Whenever the form becomes hidden, it copies the
 * hidden startup checkbox back to IsShowWizard.
 */
using System;
using System.Windows.Forms;
using WizardNS.Logics;

namespace WizardNS.Controls
{

    public class WizardStep01 : WizardBase {
		
		private WizardStep01() {
			InitializeComponent();
		}

		public WizardStep01(WizardInfo info) : base(info) {

			//
			// This call is needed by WinForm Designer
			//
			InitializeComponent();

			m_isShowWizard.Checked = info.IsShowWizard;

			// Predefined is selected by default each time this step is constructed.
			radioButtonPredefined.Checked = true;
		}


		private void OnNavigationButton2(object sender, EventArgs e)
		{
            // Both radio buttons sit in groupBoxMain, so they exclude each other; an unchecked
            // predefined option means the custom-categories option is chosen.
            if (radioButtonPredefined.Checked)
            {
                info.isPredefinedProject = true;
            }
            else
            { 
                info.isPredefinedProject = false;   
            }
			stepNext();
		}

		private void OnNavigationButton3(object sender, EventArgs e)
		{
			stepCancel();
		}


		private void OnVisibleChange(object sender, EventArgs e)
		{
			// Saves only when the form becomes hidden, so any way of leaving the step that hides
			// it records the checkbox.
			if (!this.Visible)
			{
				info.IsShowWizard = m_isShowWizard.Checked;
			}
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.m_isShowWizard = new System.Windows.Forms.CheckBox();
            this.radioButtonPredefined = new System.Windows.Forms.RadioButton();
            this.radioButtonUsers = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            this.groupBoxMain.Controls.Add(this.radioButtonPredefined);
            this.groupBoxMain.Controls.Add(this.m_isShowWizard);
            this.groupBoxMain.Controls.Add(this.label1);
            this.groupBoxMain.Controls.Add(this.label2);
            this.groupBoxMain.Controls.Add(this.radioButtonUsers);
            this.groupBoxMain.Text = "";
            this.groupBoxMain.Controls.SetChildIndex(this.radioButtonUsers, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.label2, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.label1, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.m_isShowWizard, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.radioButtonPredefined, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation1, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation2, 0);
            this.groupBoxMain.Controls.SetChildIndex(this.buttonNavigation3, 0);
            this.buttonNavigation3.Click += new System.EventHandler(this.OnNavigationButton3);
            this.buttonNavigation2.Click += new System.EventHandler(this.OnNavigationButton2);
            this.buttonNavigation1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 4;
            // 
            // m_isShowWizard
            // 
            this.m_isShowWizard.AutoSize = true;
            this.m_isShowWizard.Location = new System.Drawing.Point(38, 207);
            this.m_isShowWizard.Name = "m_isShowWizard";
            this.m_isShowWizard.Size = new System.Drawing.Size(136, 17);
            this.m_isShowWizard.TabIndex = 7;
            this.m_isShowWizard.Text = "Show wizard on startup";
            this.m_isShowWizard.UseVisualStyleBackColor = true;
            this.m_isShowWizard.Visible = false;
            // 
            // radioButtonPredefined
            // 
            this.radioButtonPredefined.AutoSize = true;
            this.radioButtonPredefined.Location = new System.Drawing.Point(38, 80);
            this.radioButtonPredefined.Name = "radioButtonPredefined";
            this.radioButtonPredefined.Size = new System.Drawing.Size(296, 17);
            this.radioButtonPredefined.TabIndex = 8;
            this.radioButtonPredefined.TabStop = true;
            this.radioButtonPredefined.Text = "Categorize your documents into the predefined categories";
            this.radioButtonPredefined.UseVisualStyleBackColor = true;
            // 
            // radioButtonUsers
            // 
            this.radioButtonUsers.AutoSize = true;
            this.radioButtonUsers.Location = new System.Drawing.Point(38, 122);
            this.radioButtonUsers.Name = "radioButtonUsers";
            this.radioButtonUsers.Size = new System.Drawing.Size(154, 17);
            this.radioButtonUsers.TabIndex = 9;
            this.radioButtonUsers.TabStop = true;
            this.radioButtonUsers.Text = "Create your own categories";
            this.radioButtonUsers.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(35, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select categorization mode.";
            // 
            // WizardStep01
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 361);
            this.ControlBox = true;
            this.GroupBoxMainText = "";
            this.Name = "WizardStep01";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Wizard: Step 1";
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChange);
            this.groupBoxMain.ResumeLayout(false);
            this.groupBoxMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonArray1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private Label label2;
        private CheckBox m_isShowWizard;
        private RadioButton radioButtonUsers;
        private RadioButton radioButtonPredefined;
        private Label label1;
        #endregion
    }

}
