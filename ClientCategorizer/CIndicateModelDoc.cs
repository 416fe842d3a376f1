/*
 * Model-document progress indicator. When more documents join the queue, it runs the base handling
 * first. Only in status-bar mode does it then post the count as a status-bar message.
 */
using System.Windows.Forms;

namespace ClientCategorizer
{
    class CIndicateModelDoc : CIndicateBkgrOperation
    {
        internal CIndicateModelDoc(IIndicatorStatusBar statusBar,
                                   int countModelDoc, string nameModelDocFirst,
                                   OnButtonClick OnBtnCancel, OnButtonClick OnBtnBackground)
            : base(statusBar, countModelDoc, nameModelDocFirst, OnBtnCancel, OnBtnBackground)
        { }

        internal override void OnNewDocumentInQueue(int countNew)
        {
            base.OnNewDocumentInQueue(countNew);

            if (mode == MODE_INDICATE.statusBar)
            {
                string message;
                // Exactly one gets the singular wording; any other count, zero included, uses the
                // plural sentence.
                if (countNew == 1) message = string.Format("A new document has been added to queue.");
                else               message = string.Format("{0} new documents have been added to queue.", countNew);
                _statusBar.Message(message);
            }
        }
    }
}
