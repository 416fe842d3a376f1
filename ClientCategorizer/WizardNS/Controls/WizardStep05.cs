/*
 * Summary step shown after a category is defined. When it becomes visible, it reports the project
 * name and totals that include the category still held in info.CurrentCategory. Next and Finish
 * both move that category into info.Categories. Next also clears it for another round, and it is
 * disabled once the category limit is reached.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Common.Extensions;
using WizardNS.Properties;

namespace WizardNS.Controls
{
    public partial class WizardStep05 : WizardBase
    {

        public WizardStep05(Logics.WizardInfo info)
            : base(info)
        {
            InitializeComponent();
        }

        private void OnNavigationButton1(object sender, EventArgs e)
        {
            stepPrev();
        }
        private void OnNavigationButton3(object sender, EventArgs e)
        {
            info.Categories.Add(info.CurrentCategory);
            stepFinish();
        }
        private void OnNavigationButton2(object sender, EventArgs e)
        {
            info.Categories.Add(info.CurrentCategory);
            info.CurrentCategory = null;
            stepNext();
        }

        private void WizardStep05_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // The +1 counts the current category, which is not yet in Categories: with 2
                // stored, the label shows 3.
                var categoriesCount = info.Categories.Count() + 1;
                databaseInfoLabel.Text = String.Format(
                    "You have successfully created a project \"{0}\".", info.DatabaseName);
                categoriesInfoLabel.Text = String.Format(
                    "Categories, total: {0}", categoriesCount);
                // Requires info.CurrentCategory to be set whenever the page becomes visible.
                modelDocsInfoLabel.Text = String.Format(
                    "Model documents, total: {0}",
                        info.Categories.Select(c => c.ModelDocuments.Count).Sum() +
                        info.CurrentCategory.ModelDocuments.Count);

                // With a limit of N, reaching N categories, the current one included, disables
                // Next and leaves Finish.
                if (categoriesCount >= Common.gl.MAX_CATEGORY_COUNT)
                {
                    NextNavigationButton.Enabled = false;
                    labelNextAction.Text = "No more than " + Common.gl.MAX_CATEGORY_COUNT +
                        " categories can be created.";
                }
            }
        }
    }
}
