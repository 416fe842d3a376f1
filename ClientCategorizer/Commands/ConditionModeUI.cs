/*
 * Relays the mode provider's ModeUIChanged event as this condition's Changed event, with the
 * sender and arguments unchanged.
 */
using System;

namespace ClientCategorizer.Commands
{
    class ConditionModeUI : ICondition
    {
        #region Constructor

        internal ConditionModeUI(IUIMode modeProvider)
        {
            modeProvider.ModeUIChanged += new EventHandler(OnModeUIChanged);
        }

        #endregion


        #region Implementation of the ICondition

        public event EventHandler Changed;
        protected virtual void OnModeUIChanged(object sender, EventArgs e)
        {
            // The local copy keeps a handler removed after the null check from causing a call on
            // null.
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion
    }
}
