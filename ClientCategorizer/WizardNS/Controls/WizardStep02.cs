/*
 * Collects the project name for the wizard and checks it before moving on. Typing enables Next and
 * Finish while the name keeps usable characters. Clicking either one runs IsNameDbValid, which
 * tests for escape characters, then length, then an existing project, and stops at the first
 * failure with a message. Back skips validation.
 */
using System;
using System.Windows.Forms;

using WizardNS.Logics;
using Common.Extensions;
using System.Linq;

namespace WizardNS.Controls
{
	public partial class WizardStep02 : WizardBase
	{
		public Boolean CloseOnClick = false;

		/// <summary>
		/// Optional check supplied by the caller; when it is null, the existence test is skipped.
		/// </summary>
		private delegateCheckProject callIsProjectExist;

		public WizardStep02(WizardInfo info,
				delegateCheckProject funcCheckNameProject)
			: base(info)
		{
			this.callIsProjectExist = funcCheckNameProject;

			InitializeComponent();
			// Binds the text box to info.DatabaseName, so the typed name reaches the shared
			// WizardInfo.
			this.m_nameDB.DataBindings.Add("Text", info, "DatabaseName");
		}

		private Boolean IsNameDbValid()
        {
            String dbName;
			Int32 pos = 0;

            dbName = this.m_nameDB.Text;
			// pos receives the index of the offending character, which is then selected in the
			// box.
			if( Common.gl.IsEscapeCharPresent( dbName, ref pos ) )
			{
                String descr = String.Format("Symbol {{{0}}} is unvalid", dbName[pos]);
				this.m_nameDB.Select(pos, 1);
				this.m_nameDB.Focus();
				MessageBox.Show(descr, 
					WizardNS.Properties.Resources.msgCaption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);
				return false;
			}

			if(!IsDbNameShortEnough(dbName))
			{
				MessageBox.Show("Project name is too long", 
					WizardNS.Properties.Resources.msgCaption, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);
                return false;
			}
			if (this.callIsProjectExist != null)
				if (this.callIsProjectExist(this.m_nameDB.Text.Trim()))
				{
					MessageBox.Show(WizardNS.Properties.Resources.msgDBExist, 
						WizardNS.Properties.Resources.msgCaption, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation);
					return false;
				}

			return true;
		}
		protected virtual void OnNavigationButton1(object sender, EventArgs e)
		{
			stepPrev();
		}

		private void OnNavigationButton2(object sender, EventArgs e)
		{
			if( ! IsNameDbValid() )
				return;
			stepNext();
		}
		private void OnNavigationButton3(object sender, EventArgs e)
		{
			if( ! IsNameDbValid() )
				return;
			stepFinish();
		}

		private void databasenameTextBox_TextChanged(object sender, EventArgs e)
		{
            // Next and Finish share one condition, computed on the trimmed name after
            // TrimBadPathChars; an empty result disables both.
            FinishNavigationButton.Enabled =
                NextNavigationButton.Enabled =
                Common.PathHelper.TrimBadPathChars(this.m_nameDB.Text.Trim()) != string.Empty;
        }

		private bool IsDbNameShortEnough(String name)
		{
		    // Strict limit: a trimmed name of 79 characters passes and 80 fails.
		    return name.Trim().Length < 80;
		}
	}
}
