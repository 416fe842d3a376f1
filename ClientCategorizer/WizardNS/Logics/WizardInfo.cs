using System;
using System.Collections.Generic;

namespace WizardNS.Logics
{
    /// <summary>
    /// A category as the wizard collects it: name, description and model document paths.
    /// </summary>
    public class WizardCategory
    {
        public String Name { get; set; } = "";
        public String Description { get; set; } = "";
        public List<String> ModelDocuments { get; set; } = new List<String>();
    }

    /// <summary>
    /// What the steps fill in. Step 02 binds its name box to DatabaseName.
    /// </summary>
    public class WizardInfo
    {
        public String DatabaseName { get; set; } = "";
        public Boolean IsShowWizard { get; set; }
        public Boolean isPredefinedProject { get; set; }
        public List<WizardCategory> Categories { get; } = new List<WizardCategory>();
        public WizardCategory CurrentCategory { get; set; }
    }
}
