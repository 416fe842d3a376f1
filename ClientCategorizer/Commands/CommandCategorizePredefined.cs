/*
 * Decides whether predefined categorization may run: the category tree must contain a category and
 * the UI mode must be Initial, Working or Categorizing.
 */
namespace ClientCategorizer.Commands
{
	internal class CommandCategorizePredefined : CommandBase
	{
		private IUIMode _modeProvider;
		private ITreeCategory _treeCategory;

		internal CommandCategorizePredefined(IUIMode modeProvider, ITreeCategory treeCategory)
		{
			_modeProvider = modeProvider;
			_treeCategory = treeCategory;

			// The registered conditions follow the same two inputs that IsCanBeExecuted reads: the
			// category tree and the UI mode.
			this.ConditionAdd(new ConditionTreeCount(treeCategory));
			this.ConditionAdd(new ConditionModeUI(modeProvider));
		}

		public override bool IsCanBeExecuted()
		{
			bool canBeExecuted = _treeCategory.IsCategoryPresent();

			UI_MODE mode = _modeProvider.GetModeUI();

			bool isModeCompatible;

			if (mode == UI_MODE.Initial ||
				mode == UI_MODE.Working ||
				mode == UI_MODE.Categorizing)
			{
				isModeCompatible = true;
			}
			else
			{
				isModeCompatible = false;
			}

			// In any other mode the result is false even when categories exist.
			if (isModeCompatible)
				return canBeExecuted;

			return false;
		}
	}
}
