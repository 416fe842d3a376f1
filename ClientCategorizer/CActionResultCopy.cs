/*
 * Maps each copy-thread state to the action chosen for it; a state never set, or cleared by
 * SetStateInitial, reads as AR_NONE.
 */
using System.Collections.Generic;

namespace ClientCategorizer
{
    class CActionResultCopy
    {
        private Dictionary<THREAD_RESULT_COPY, ACTION_RESULT_COPY> mapAction;

        internal ACTION_RESULT_COPY this[THREAD_RESULT_COPY state]
        {
            get
            {
                // Checking first keeps an unset state from throwing; the setter adds or overwrites
                // an entry.
                if (!mapAction.ContainsKey(state))
                {
                    return ACTION_RESULT_COPY.AR_NONE;
                }

                return mapAction[state];
            }
            set
            {
                mapAction[state] = value;
            }
        }

        internal CActionResultCopy()
        {
            mapAction = new Dictionary<THREAD_RESULT_COPY, ACTION_RESULT_COPY>();
        }

        internal void SetStateInitial()
        {
            mapAction.Clear();
        }
    }
}
