/*
 * Base form for wizard pages, holding the shared WizardInfo, three navigation buttons and the
 * outcome of the page. A page ends by calling one of the step methods, which set both DialogResult
 * and action. action separates Next from Back, since both use DialogResult.Retry.
 * UsedNavigationButtons chooses which buttons show, and Escape calls stepCancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WizardNS.Logics;

namespace WizardNS
{
    public partial class WizardBase : System.Windows.Forms.Form
    {
        public delegate void delegateNextStep(object form);

        public event delegateNextStep eventStepNext;
        public event delegateNextStep eventStepPrev;
        public event delegateNextStep eventStepCancel;
        public event delegateNextStep eventStepFinish;

        /// <summary>
        /// Shared state for the whole wizard; pages read and write it directly.
        /// </summary>
        protected WizardInfo info = null;
        /// <summary>
        /// Starts as WA_NONE and stays so unless a step method runs before the form closes.
        /// </summary>
        public WIZARD_ACTION action { get; set; }

        /// <summary>
        /// Leaves info null and hooks neither FormClosed nor KeyDown; only the WizardInfo
        /// constructor does both.
        /// </summary>
        protected WizardBase()
        {
            action = WIZARD_ACTION.WA_NONE;
            InitializeComponent();

        }
        public WizardBase(WizardInfo info_)
        {
            info = info_;
            action = WIZARD_ACTION.WA_NONE;
            InitializeComponent();

            this.FormClosed += new FormClosedEventHandler(OnFormClosed);
            this.KeyDown += new KeyEventHandler(OnKeyDown);
        }


        protected void stepNext()
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, so each step method
            // ends the page.
            this.DialogResult = DialogResult.Retry;
            action = WIZARD_ACTION.WA_NEXT;
        }
        protected void stepPrev()
        {
            this.DialogResult = DialogResult.Retry;
            action = WIZARD_ACTION.WA_PREV;
        }
        protected void stepCancel()
        {
            this.DialogResult = DialogResult.Cancel;
            action = WIZARD_ACTION.WA_CANCEL;
        }
        protected void stepFinish()
        {
            this.DialogResult = DialogResult.OK;
            action = WIZARD_ACTION.WA_FINISH;
        }

        #region Event Handlers


        /// <summary>
        /// Escape cancels through stepCancel without asking the user via IsCancelAskUser.
        /// </summary>
        private void OnKeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                stepCancel();
            }
        }
        /// <summary>
        /// Returns true only when the user answers Yes to the cancel prompt, which names
        /// info.DatabaseName.
        /// </summary>
        protected bool IsCancelAskUser()
        {
            String description = String.Format(WizardNS.Properties.Resources.tmplCancelWizard, info.DatabaseName);
            if (System.Windows.Forms.MessageBox.Show(description,
                WizardNS.Properties.Resources.msgCaption,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question)
                != System.Windows.Forms.DialogResult.Yes)
                return false;
            return true; 
        }
        #endregion Event Handlers
        
        #region methods
        public String GroupBoxMainText
        {
            get { return groupBoxMain.Text; }
            set { this.groupBoxMain.Text = value; }
        }

        public UsedNavigationButtonsEnum UsedNavigationButtons
        {
            set
            {
                // Hides all three buttons first, so any button whose flag is absent stays hidden.
                foreach (Button b in NavigationButtons)
                    b.Visible = false;

                if ((value & UsedNavigationButtonsEnum.Back) == UsedNavigationButtonsEnum.Back)
                {
                    BackNavigationButton.Visible = true;
                    // Replaces the designer's "< Back" text.
                    BackNavigationButton.Text = "Back";
                }

                if ((value & UsedNavigationButtonsEnum.Next) == UsedNavigationButtonsEnum.Next)
                {
                    NextNavigationButton.Visible = true;
                    NextNavigationButton.Text = "Next";
                }
                
                if ((value & UsedNavigationButtonsEnum.Cancel) == UsedNavigationButtonsEnum.Cancel)
                {
                    CancelNavigationButton.Visible = true;
                    CancelNavigationButton.Text = "Cancel";
                }

                // Cancel and Finish are the same button; with both flags set, this later block
                // wins and the button reads Finish.
                if ((value & UsedNavigationButtonsEnum.Finish) == UsedNavigationButtonsEnum.Finish)
                {
                    FinishNavigationButton.Visible = true;
                    FinishNavigationButton.Text = "Finish";
                }
            }
        }
        #endregion methods

        #region properties
        public System.Windows.Forms.Button BackNavigationButton
        {
            get { return buttonNavigation1; }
        }

        public System.Windows.Forms.Button NextNavigationButton
        {
            get { return buttonNavigation2; }
        }

        public System.Windows.Forms.Button CancelNavigationButton
        {
            get { return buttonNavigation3; }
        }

        public System.Windows.Forms.Button FinishNavigationButton
        {
            // Same button as CancelNavigationButton; which role it plays depends on the page's
            // text and Click handler.
            get { return buttonNavigation3; }
        }

        IEnumerable<Button> NavigationButtons
        {
            get
            {
                // Builds a new array on each read, ordered Back, Next, then the third button.
                return new Button[] { buttonNavigation1, buttonNavigation2, buttonNavigation3 };
            }
        }
        #endregion properties

        #region System
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            this.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion System
    }
}
