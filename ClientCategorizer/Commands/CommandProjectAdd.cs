/*
 * Allows adding a project in the Uninitializaed, Initial or Working UI modes.
 */
using System.Windows.Forms;

namespace ClientCategorizer.Commands
{
	internal class CommandProjectAdd : CommandBase
	{
		private IUIMode _modeProvider;
		private IInfoProjects _infoProjects;

		internal CommandProjectAdd
			(
				IUIMode modeProvider,
				IInfoProjects infoProjects
			)
		{
			_modeProvider = modeProvider;
			_infoProjects = infoProjects;

			this.ConditionAdd(new ConditionModeUI(modeProvider));
			// Changes in project count are registered as a condition, but IsCanBeExecuted looks
			// only at the UI mode, so the count does not affect its result.
			this.ConditionAdd(new ConditionInfoProjects(infoProjects));
		}

		public override bool IsCanBeExecuted()
		{
			bool isModeCompatible;

			UI_MODE mode = _modeProvider.GetModeUI();

			// Unlike the category and model-document commands, this one also accepts
			// Uninitializaed.
			if (mode == UI_MODE.Uninitializaed ||
				mode == UI_MODE.Initial ||
				mode == UI_MODE.Working)
			{
				isModeCompatible = true;
			}
			else
			{
				isModeCompatible = false;
			}
			return isModeCompatible;
		}

	}
}
