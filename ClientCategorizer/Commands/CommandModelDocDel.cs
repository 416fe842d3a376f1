/*
 * Delete command for a model document. It can run only while the category tree has a model
 * document selected and the UI is in Initial or Working mode. Its two conditions are built on the
 * same tree and mode provider, so changes they signal come out as ConditionChanged.
 */
namespace ClientCategorizer.Commands
{
    class CommandModelDocDel : CommandBase
    {
        private IUIMode _modeProvider;
        private ITreeCategory _treeCategory;

        internal CommandModelDocDel(IUIMode modeProvider, ITreeCategory treeCategory)
        {
            _modeProvider = modeProvider;
            _treeCategory = treeCategory;
            ConditionAdd(new ConditionTreeSelection(treeCategory));
            ConditionAdd(new ConditionModeUI(modeProvider));
        }

        public override bool IsCanBeExecuted()
        {
            bool isRightTreeState = _treeCategory.IsSelectedModelDoc();

            bool isRightMode = false;
            UI_MODE mode = _modeProvider.GetModeUI();
            // Any other mode disables the command, whatever the tree selection.
            if ((mode == UI_MODE.Initial) || (mode == UI_MODE.Working)) isRightMode = true;
            else                                                        isRightMode = false;
            
            if (isRightMode) return isRightTreeState;
            else                            return false;
        }
    }
}
