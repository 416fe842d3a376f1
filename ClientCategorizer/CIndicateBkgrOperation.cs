/*
 * Tracks a count of documents done against a total that can grow while the work runs, and mirrors
 * it in one of two views: a modeless progress dialog built on demand, or the status bar part
 * behind IIndicatorStatusBar. SetMode switches between them, hiding one and showing the other.
 * Every change funnels through Update, which clamps the done count to the total. The owner's
 * callbacks run on the dialog's buttons, and a click on the status bar switches back to the
 * dialog. Close unhooks the status bar event and drops the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Shows the progress of a background operation, either in a small dialog with Cancel and
    /// Background buttons, or in the status bar. Counts the documents done out of those queued.
    /// </summary>
    public class CIndicateBkgrOperation
    {
        /// <summary>
        /// Only SetMode and Close change this. SetMode returns early when asked for the current
        /// mode, so a repeated call does not rebuild the dialog.
        /// </summary>
        protected MODE_INDICATE mode;
        protected IIndicatorStatusBar _statusBar;
        private OnButtonClick onBtnCancel;
        private OnButtonClick onBtnBackground;
        /// <summary>
        /// Grows through OnNewDocumentInQueue. countDone may pass it, and Update clamps what is
        /// shown.
        /// </summary>
        private int countTotal;
        private int countDone;
        private string nameDocument;
        private Form dlg;
        private Label labelDocument;
        private ProgressBar progress;

        internal CIndicateBkgrOperation(IIndicatorStatusBar statusBar, int countDocuments, string nameDocumentFirst,
                                        OnButtonClick OnBtnCancel, OnButtonClick OnBtnBackground)
        {
            _statusBar = statusBar;
            countTotal = countDocuments;
            nameDocument = nameDocumentFirst;
            onBtnCancel = OnBtnCancel;
            onBtnBackground = OnBtnBackground;
            // Subscribed here and removed only in Close. Until then, every status bar click
            // switches this indicator to the dialog.
            _statusBar.eventIndicatorClick += OnStatusBarClick;
        }

        internal void SetMode(MODE_INDICATE modeNew)
        {
            if (mode == modeNew)
                return;
            mode = modeNew;
            // Any mode other than dialog takes the status bar branch, including none.
            if (mode == MODE_INDICATE.dialog)
            {
                _statusBar.Hide();
                DialogShow();
            }
            else
            {
                DialogClose();
                _statusBar.Show();
            }
            // Runs after the switch so the new view is filled. A freshly built dialog shows an
            // empty label and bar until then.
            Update();
        }

        /// <summary>
        /// The base only raises the total. For example, a total of 10 plus 5 new gives 15, while
        /// countDone is untouched.
        /// </summary>
        internal virtual void OnNewDocumentInQueue(int countNew)
        {
            countTotal += countNew;
            Update();
        }

        internal void NextDocument(string name)
        {
            NextDocument(name, 1);
        }

        /// <summary>
        /// Counts a batch at once. With 3 of 10 done, NextDocument(name, 4) shows 7 of 10.
        /// </summary>
        internal void NextDocument(string name, int countDocuments)
        {
            countDone += countDocuments;
            nameDocument = name;
            Update();
        }

        internal void IndicateFinish()
        {
            // Sets done to total, so the bar shows full even if fewer NextDocument calls arrived.
            countDone = countTotal;
            _statusBar.IndicateFinish();
            Update();
        }

        /// <summary>
        /// The event is unhooked first, so a click during teardown cannot reopen the dialog.
        /// Resetting the mode to none makes any later SetMode act again.
        /// </summary>
        internal void Close()
        {
            _statusBar.eventIndicatorClick -= OnStatusBarClick;
            DialogClose();
            _statusBar.Hide();
            mode = MODE_INDICATE.none;
        }

        private void Update()
        {
            // Example: countDone 12 and countTotal 10 give 10, so neither progress bar is asked
            // for a Value above its Maximum.
            int done = Math.Min(countDone, countTotal);
            _statusBar.PosMaximum = countTotal;
            _statusBar.PosCurrent = done;
            _statusBar.NameDocument = nameDocument;
            if (dlg != null)
            {
                // A Maximum of at least 1 keeps the bar usable when the total is zero, and done is
                // then 0 as well.
                progress.Maximum = Math.Max(countTotal, 1);
                progress.Value = done;
                labelDocument.Text = nameDocument;
            }
        }

        /// <summary>
        /// A click on the status bar indicator brings the dialog back.
        /// </summary>
        private void OnStatusBarClick()
        {
            SetMode(MODE_INDICATE.dialog);
        }

        private void DialogShow()
        {
            // ControlBox false hides the title bar close box. Show, not ShowDialog, keeps the main
            // window usable while the dialog is up.
            dlg = new Form { Text = "Processing", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(360, 110),
                             StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, MinimizeBox = false, MaximizeBox = false, ControlBox = false };
            labelDocument = new Label { Location = new Point(10, 10), Size = new Size(340, 20), AutoEllipsis = true };
            progress = new ProgressBar { Location = new Point(10, 35), Size = new Size(340, 20) };
            Button buttonBkgr = new Button { Text = "Background", Location = new Point(170, 70), Size = new Size(85, 25) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(265, 70), Size = new Size(85, 25) };
            buttonBkgr.Click += (s, e) => onBtnBackground();
            // A false result from the callback leaves Cancel enabled for another try. A true
            // result disables it so it cannot be pressed twice.
            buttonCancel.Click += (s, e) => { if (onBtnCancel()) buttonCancel.Enabled = false; };
            dlg.Controls.AddRange(new Control[] { labelDocument, progress, buttonBkgr, buttonCancel });
            dlg.Show();
        }

        private void DialogClose()
        {
            if (dlg == null)
                return;
            // dlg is cleared before Close, so an Update during closing skips the dialog's
            // controls.
            Form form = dlg;
            dlg = null;
            form.Close();
            form.Dispose();
        }
    }

    /// <summary>
    /// The status bar part of an indicator: a progress bar with its label.
    /// </summary>
    class CIndicatorStatusBar : IIndicatorStatusBar
    {
        private ToolStripProgressBar progress;
        private ToolStripStatusLabel label;

        public event Action eventIndicatorClick;

        internal CIndicatorStatusBar(ToolStripProgressBar progress_, ToolStripStatusLabel label_)
        {
            progress = progress_;
            label = label_;
            // Clicks on the progress bar are the only source of eventIndicatorClick, and they are
            // ignored when nothing is subscribed.
            progress.Click += (s, e) => { if (eventIndicatorClick != null) eventIndicatorClick(); };
        }

        public void Hide()
        {
            progress.Visible = false;
            label.Visible = false;
        }

        public void Show()
        {
            progress.Visible = true;
            label.Visible = true;
        }

        public void IndicateFinish()
        {
            progress.Value = progress.Maximum;
        }

        public void Message(string message)
        {
            progress.ToolTipText = message;
        }

        public void NextDocument(string nameDocument)
        {
            // Advances by one but never past Maximum.
            if (progress.Value < progress.Maximum)
                progress.Value++;
            NameDocument = nameDocument;
        }

        public int PosMaximum { set { progress.Maximum = value; } }
        /// <summary>
        /// Clamped to the current Maximum, so PosMaximum has to be set first, as Update does.
        /// </summary>
        public int PosCurrent { set { progress.Value = Math.Min(value, progress.Maximum); } }
        /// <summary>
        /// The document name is shown only as the progress bar's tooltip. Message writes the same
        /// tooltip, so whichever is set last is what shows.
        /// </summary>
        public string NameDocument { set { progress.ToolTipText = value; } }
    }
}
