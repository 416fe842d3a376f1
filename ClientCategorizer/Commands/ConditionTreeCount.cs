using System;

namespace ClientCategorizer.Commands
{
    /// <summary>
    /// Raises Changed when the tree's node count changes.
    /// </summary>
    class ConditionTreeCount : ICondition
    {
        internal ConditionTreeCount(ITreeCategory treeCategory)
        {
            treeCategory.CountChanged += OnChanged;
        }

        public event EventHandler Changed;

        private void OnChanged(object sender, EventArgs e)
        {
            if (Changed != null) Changed(sender, e);
        }
    }

    /// <summary>
    /// Raises Changed when the tree's selection changes.
    /// </summary>
    class ConditionTreeSelection : ICondition
    {
        internal ConditionTreeSelection(ITreeCategory treeCategory)
        {
            treeCategory.SelectionChanged += OnChanged;
        }

        public event EventHandler Changed;

        private void OnChanged(object sender, EventArgs e)
        {
            if (Changed != null) Changed(sender, e);
        }
    }
}
