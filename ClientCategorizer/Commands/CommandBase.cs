/*
 * Base for commands whose availability depends on conditions. Each added condition's Changed event
 * is re-raised as ConditionChanged, so listeners know to ask IsCanBeExecuted again.
 */
using System;
using System.Collections.Generic;

namespace ClientCategorizer.Commands
{
    abstract class CommandBase : ICommand
    {
        public abstract bool IsCanBeExecuted();

        internal CommandBase()
        {
            listCondition = new List<ICondition>();
        }

        internal void ConditionAdd(ICondition condition)
        {
            listCondition.Add(condition);
            // The condition's event now holds a reference to this command, and it is never
            // detached here.
            condition.Changed += new EventHandler(OnConditionChanged);
        }
        public event EventHandler ConditionChanged;

        public virtual void OnConditionChanged(object sender, EventArgs e)
        {
            // Keeps the condition's original sender; without subscribers nothing is raised.
            if (ConditionChanged != null) ConditionChanged(sender, e);
        }
        private List<ICondition> listCondition;
    }
}
