// WizardBase names this namespace; none of the steps uses a member of it.
namespace WizardNS.Controls.Helpers
{
}
