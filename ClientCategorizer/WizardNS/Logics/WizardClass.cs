/*
 * Runs the project wizard as a loop of modal step dialogs that all share one WizardInfo. Start
 * shows a step, reads the action it ended with, and picks the next step from that step's type; the
 * new step is placed where the old one stood, and the old one is disposed. A Finish, or Next from
 * WizardStep02Database, ends the loop and raises WizardFinish, while any other action raises
 * WizardCancel. Both events receive a WizardEventArgs built from the shared info, and the
 * name-check delegate is passed to the step-02 dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WizardNS.Controls;

namespace WizardNS.Logics
{
    /// <summary>
    /// True when a project of that name exists already.
    /// </summary>
    public delegate bool delegateCheckProject(string nameProject);

    /// <summary>
    /// Which caller started the wizard; handed back in WizardEventArgs.
    /// </summary>
    public enum TYPE_WIZARD { START, TYPE_PROJECT }

    /// <summary>
    /// Start treats WA_NONE like WA_CANCEL, since both reach its default branch.
    /// </summary>
    public enum WIZARD_ACTION { WA_NONE, WA_NEXT, WA_PREV, WA_CANCEL, WA_FINISH }

    /// <summary>
    /// The values are bits that can be combined; Back | Next, for example, is 3.
    /// </summary>
    [Flags]
    public enum UsedNavigationButtonsEnum { None = 0, Back = 1, Next = 2, Cancel = 4, Finish = 8 }

    public class WizardEventArgs : EventArgs
    {
        public TYPE_WIZARD TypeWizard { get; set; }
        public bool IsShowWizard { get; set; }
        public bool IsPredefinedProject { get; set; }
        public string PredefinedProjectName { get; set; }
        public string nameDatabase { get; set; }
        public List<WizardCategory> Categories { get; set; }
    }

    /// <summary>
    /// Runs the steps as modal dialogs: 01 (mode), then 02Database (predefined project name)
    /// or 02 (user project name), 03 (a category) and 05 (summary; Next = another category).
    /// </summary>
    public class WizardClass
    {
        public delegate void delegateFinish(WizardEventArgs e);

        public event delegateFinish WizardFinish;
        public event delegateFinish WizardCancel;

        /// <summary>
        /// Owner of each step dialog shown by Start.
        /// </summary>
        public IWin32Window ParentWindow { get; set; }

        private readonly TYPE_WIZARD typeWizard;
        private readonly delegateCheckProject checkProject;
        private readonly WizardInfo info = new WizardInfo();

        public WizardClass(TYPE_WIZARD type, bool isShowWizard, delegateCheckProject funcCheckNameProject)
        {
            typeWizard = type;
            info.IsShowWizard = isShowWizard;
            checkProject = funcCheckNameProject;
        }

        /// <summary>
        /// Blocks until the wizard ends, because each step is shown modally; every return from the
        /// loop first raises either WizardFinish or WizardCancel.
        /// </summary>
        public void Start()
        {
            WizardBase step = new WizardStep01(info);
            while (true)
            {
                step.ShowDialog(ParentWindow);
                WizardBase next = null;
                switch (step.action)
                {
                    // After step 01, isPredefinedProject chooses WizardStep02Database or
                    // WizardStep02; WizardStep02Database finishes the wizard; WizardStep03 leads
                    // to WizardStep05; any other step (WizardStep02 or WizardStep05) leads to
                    // WizardStep03, so Next on the summary starts another category.
                    case WIZARD_ACTION.WA_NEXT:
                        if (step is WizardStep01)
                            next = info.isPredefinedProject
                                ? new WizardStep02Database(info, checkProject)
                                : new WizardStep02(info, checkProject);
                        else if (step is WizardStep02Database)
                            next = null;    // a predefined project has no categories to add
                        else if (step is WizardStep03)
                            next = new WizardStep05(info);
                        else
                            next = new WizardStep03(info);
                        break;
                    // Back goes from WizardStep05 to WizardStep03, from WizardStep03 to
                    // WizardStep02, and from any other step to WizardStep01.
                    case WIZARD_ACTION.WA_PREV:
                        if (step is WizardStep05)
                            next = new WizardStep03(info);
                        else if (step is WizardStep03)
                            next = new WizardStep02(info, checkProject);
                        else
                            next = new WizardStep01(info);
                        break;
                    case WIZARD_ACTION.WA_FINISH:
                        // next stays null here, so the check below raises WizardFinish.
                        break;
                    default:
                        // The step is disposed before handlers run; MakeArgs reads only the shared
                        // info, not the dialog.
                        step.Dispose();
                        WizardCancel?.Invoke(MakeArgs());
                        return;
                }
                // A null next is the single path that raises WizardFinish.
                if (next == null)
                {
                    step.Dispose();
                    WizardFinish?.Invoke(MakeArgs());
                    return;
                }
                // Copying the location keeps the next dialog where the user left the previous one.
                next.Location = step.Location;
                step.Dispose();
                step = next;
            }
        }

        private WizardEventArgs MakeArgs()
        {
            // The trimmed name is put into both PredefinedProjectName and nameDatabase, so a name
            // such as " X " reaches handlers as "X".
            string name = info.DatabaseName.Trim();
            return new WizardEventArgs
            {
                TypeWizard = typeWizard,
                IsShowWizard = info.IsShowWizard,
                IsPredefinedProject = info.isPredefinedProject,
                PredefinedProjectName = name,
                nameDatabase = name,
                Categories = info.Categories
            };
        }
    }
}
