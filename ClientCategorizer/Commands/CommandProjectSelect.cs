namespace ClientCategorizer.Commands
{
    /// <summary>
    /// Select a project: projects exist and the mode allows project changes.
    /// </summary>
    internal class CommandProjectSelect : CommandBase
    {
        private IUIMode _modeProvider;
        private IInfoProjects _infoProjects;

        internal CommandProjectSelect(IUIMode modeProvider, IInfoProjects infoProjects)
        {
            _modeProvider = modeProvider;
            _infoProjects = infoProjects;
            ConditionAdd(new ConditionModeUI(modeProvider));
            ConditionAdd(new ConditionInfoProjects(infoProjects));
        }

        public override bool IsCanBeExecuted()
        {
            UI_MODE mode = _modeProvider.GetModeUI();
            if (mode != UI_MODE.Uninitializaed && mode != UI_MODE.Initial && mode != UI_MODE.Working)
                return false;
            return _infoProjects.GetCountProjects() > 0;
        }
    }
}
