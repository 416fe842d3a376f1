/*
 * Allows adding a model document only when a tree node is selected and the UI mode is Initial,
 * Working or ModelDocAdd.
 */
namespace ClientCategorizer.Commands
{
	internal class CommandModelDocAdd : CommandBase
	{
		private IUIMode _modeProvider;
		private ITreeCategory _treeCategory;

		internal CommandModelDocAdd(IUIMode modeProvider, ITreeCategory treeCategory)
		{
			_modeProvider = modeProvider;
			_treeCategory = treeCategory;

			// Here the tree condition follows selection rather than category count, matching the
			// IsSelectedNode check below.
			this.ConditionAdd(new ConditionTreeSelection(treeCategory));
			this.ConditionAdd(new ConditionModeUI(modeProvider));
		}

		public override bool IsCanBeExecuted()
		{
			bool failSelectedNode = !_treeCategory.IsSelectedNode();

			bool isModeCompatible;

			UI_MODE mode = _modeProvider.GetModeUI();

			if (mode == UI_MODE.Initial ||
				mode == UI_MODE.Working ||
				mode == UI_MODE.ModelDocAdd)
			{
				isModeCompatible = true;
			}
			else
			{
				isModeCompatible = false;
			}

			// Double negation: true exactly when a node is selected.
			if (isModeCompatible)
				return !failSelectedNode;

			return false;
		}
	}
}
