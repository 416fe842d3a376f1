namespace ClientCategorizer.Commands
{
    /// <summary>
    /// Delete a category: same conditions as editing it.
    /// </summary>
    internal class CommandCategoryDel : CommandCategoryEdit
    {
        internal CommandCategoryDel(IUIMode modeProvider, ITreeCategory treeCategory)
            : base(modeProvider, treeCategory)
        { }
    }
}
