/*
 * Gates adding, deleting and selecting projects on the UI mode alone, allowing Uninitializaed,
 * Initial and Working and refusing every other mode.
 */
using System.Windows.Forms;

namespace ClientCategorizer.Commands
{
	/// <summary>
	/// Add, Delete, Selection
	/// </summary>
	internal class CommandProjectAddDelSelect : CommandBase
	{
		private IUIMode _modeProvider;

		internal CommandProjectAddDelSelect(IUIMode modeProvider)
		{
			_modeProvider = modeProvider;

			// Only the mode condition is registered, because the result depends on nothing else.
			this.ConditionAdd(new ConditionModeUI(modeProvider));
		}

		public override bool IsCanBeExecuted()
		{
			bool isModeCompatible;

			UI_MODE mode = _modeProvider.GetModeUI();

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
