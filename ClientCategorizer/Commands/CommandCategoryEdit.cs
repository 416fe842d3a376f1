namespace ClientCategorizer.Commands
{
    /// <summary>
    /// Edit a category: a category node is selected and the mode is Initial or Working.
    /// </summary>
    internal class CommandCategoryEdit : CommandBase
    {
        private IUIMode _modeProvider;
        private ITreeCategory _treeCategory;

        internal CommandCategoryEdit(IUIMode modeProvider, ITreeCategory treeCategory)
        {
            _modeProvider = modeProvider;
            _treeCategory = treeCategory;
            ConditionAdd(new ConditionTreeSelection(treeCategory));
            ConditionAdd(new ConditionModeUI(modeProvider));
        }

        public override bool IsCanBeExecuted()
        {
            UI_MODE mode = _modeProvider.GetModeUI();
            if (mode != UI_MODE.Initial && mode != UI_MODE.Working)
                return false;
            return _treeCategory.IsSelectedCategory();
        }
    }
}
