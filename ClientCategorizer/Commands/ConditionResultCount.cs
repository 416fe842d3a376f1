/*
 * Relays an IResults view's CountChanged as this condition's Changed, passing the same sender and
 * arguments.
 */
using System;

namespace ClientCategorizer.Commands
{
    class ConditionResultCount : ICondition
    {
        internal ConditionResultCount(IResults viewResults)
        {
            viewResults.CountChanged += new EventHandler(OnCountChanged);
        }
        public event EventHandler Changed;

        protected virtual void OnCountChanged(object sender, EventArgs e)
        {
            if (Changed != null) Changed(sender, e);
        }
    }
}
