/*
 * Allows project removal only in Working, Initial or WorkingSelectedProjects UI mode, and only
 * when at least one project exists. The same mode and project sources are also added as conditions
 * on the base command.
 */
using System.Linq;

namespace ClientCategorizer.Commands
{
	/// <summary>
	/// Removes project from the working set.
	/// </summary>
	class CommandProjectDelete : CommandBase
	{
		private IUIMode _modeProvider;
		private IInfoProjects _infoProjects;

		internal CommandProjectDelete(IUIMode modeProvider, IInfoProjects infoProjects)
			: base()
		{
			this._modeProvider = modeProvider;
			this._infoProjects = infoProjects;
			this.ConditionAdd(new ConditionModeUI(modeProvider));
			this.ConditionAdd(new ConditionInfoProjects(infoProjects));
		}

		public override bool IsCanBeExecuted()
		{
			bool canExecute;
			UI_MODE mode = this._modeProvider.GetModeUI();
			if (mode == UI_MODE.Working || mode == UI_MODE.Initial ||
				mode == UI_MODE.WorkingSelectedProjects)
			{
				// A count of zero or below disables the command.
				if (this._infoProjects.GetCountProjects() > 0)
				{
					canExecute = true;
				}
				else
				{
					canExecute = false;
				}
			}
			else
			{
				canExecute = false;
			}
			return canExecute;
		}
	}
}
