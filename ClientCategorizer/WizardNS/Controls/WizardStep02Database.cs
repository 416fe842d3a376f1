/*
 * Variant of the project-name step whose Back button cancels the wizard instead of returning;
 * validation and the other buttons work as in WizardStep02.
 */
using System;
using System.Windows.Forms;

using WizardNS.Logics;

namespace WizardNS.Controls
{
    public class WizardStep02Database : WizardStep02
    {
        public WizardStep02Database(WizardInfo info, delegateCheckProject funcCheckNameProject)
            : base(info, funcCheckNameProject)
        {
        }

        protected override void OnNavigationButton1(Object sender, EventArgs e)
        {
            stepCancel();
        }
    }
}
