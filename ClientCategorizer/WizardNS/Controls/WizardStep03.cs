/*
 * Lets the user edit one wizard category. The constructor creates CurrentCategory if there is none
 * and fills the name box, the description box and the document list from it. Typing a name, adding
 * paths and removing paths each re-check whether Next is enabled. Back and Next both copy the
 * controls into CurrentCategory before moving on, while Cancel leaves it unchanged once the user
 * confirms.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using WizardNS.Logics;

namespace WizardNS.Controls
{
    /// <summary>
    /// Takes the current category: its name, description and model documents.
    /// </summary>
    public partial class WizardStep03 : WizardBase
    {
        public WizardStep03(WizardInfo info)
            : base(info)
        {
            // This must run first, because the controls that are filled below are created here.
            InitializeComponent();
            // If a category is already current, as after returning to this step, its saved values
            // are shown again instead of blank fields.
            if (info.CurrentCategory == null)
                info.CurrentCategory = new WizardCategory();
            m_nameCategory.Text = info.CurrentCategory.Name;
            m_description.Text = info.CurrentCategory.Description;
            m_listModelDocs.Items.AddRange(info.CurrentCategory.ModelDocuments.ToArray());
            // Setting the name text above already raised TextChanged while the list was still
            // empty, which left Next disabled; this call re-checks once the documents are listed.
            UpdateNext(null, EventArgs.Empty);
        }

        /// <summary>
        /// Kept on Back as well, so the category is shown again when the user returns.
        /// </summary>
        private void SaveCategory()
        {
            // The name is trimmed, so "  A " is stored as "A"; the description is kept exactly as
            // typed.
            info.CurrentCategory.Name = m_nameCategory.Text.Trim();
            info.CurrentCategory.Description = m_description.Text;
            // The cast holds because the list only ever receives strings, either from
            // ModelDocuments or from the dialog's FileNames.
            info.CurrentCategory.ModelDocuments = m_listModelDocs.Items.Cast<String>().ToList();
        }

        private void OnNavigationButton1(object sender, EventArgs e)
        {
            SaveCategory();
            stepPrev();
        }

        private void OnNavigationButton2(object sender, EventArgs e)
        {
            SaveCategory();
            stepNext();
        }

        private void OnNavigationButton3(object sender, EventArgs e)
        {
            // Cancel only takes effect when IsCancelAskUser returns true, and the category is not
            // saved in that case.
            if (IsCancelAskUser())
                stepCancel();
        }

        private void OnAddModelDocs(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Multiselect = true;
                // If the dialog is dismissed, the list stays as it was and Next needs no re-check.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // Contains compares with Equals, so a path that is already listed is skipped, but
                // the same path written in different letter case is added again.
                foreach (String path in dlg.FileNames)
                    if (!m_listModelDocs.Items.Contains(path))
                        m_listModelDocs.Items.Add(path);
            }
            UpdateNext(null, EventArgs.Empty);
        }

        private void OnRemoveModelDocs(object sender, EventArgs e)
        {
            // The selection is copied first, because removing items changes SelectedItems while it
            // is being enumerated.
            foreach (Object path in m_listModelDocs.SelectedItems.Cast<Object>().ToList())
                m_listModelDocs.Items.Remove(path);
            UpdateNext(null, EventArgs.Empty);
        }

        /// <summary>
        /// Next needs a name and at least one model document.
        /// </summary>
        private void UpdateNext(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty after Trim, so Next stays disabled.
            NextNavigationButton.Enabled =
                m_nameCategory.Text.Trim() != String.Empty && m_listModelDocs.Items.Count > 0;
        }
    }
}
