/*
 * Decides whether the categorize command may run. It registers conditions on the tree count and
 * the UI mode, and allows execution only when the tree reports a model document and the UI mode is
 * Initial, Working or Categorizing.
 */
namespace ClientCategorizer.Commands
{
    class CommandCategorize : CommandBase
    {
        #region Private vars

        IUIMode      _modeProvider;
        ITreeCategory _treeCategory;
        
        #endregion


        #region Constructor

        internal CommandCategorize(IUIMode modeProvider, ITreeCategory treeCategory)
        {
            _modeProvider = modeProvider;
            _treeCategory = treeCategory;

            ConditionAdd(new ConditionTreeCount(treeCategory));
            ConditionAdd(new ConditionModeUI(modeProvider));
        }

        #endregion


        #region Override region

        public override bool IsCanBeExecuted()
        {

            bool result = _treeCategory.IsModelDocPresent();

            // In any other mode the command is refused, even when a model document is present.
            if ( _modeProvider.GetModeUI() == UI_MODE.Initial || 
                 _modeProvider.GetModeUI() == UI_MODE.Working || 
                 _modeProvider.GetModeUI() == UI_MODE.Categorizing)
                return result;


            return false;
        }

        #endregion
    }
}
