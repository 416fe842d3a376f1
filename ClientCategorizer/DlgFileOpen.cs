using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Picks one or more files to open, through the platform's open-file dialog.
    /// </summary>
    class DlgFileOpen : IDisposable
    {
        private OpenFileDialog dialog;

        internal DlgFileOpen(string initialDirectory, string title, string filter)
        {
            dialog = new OpenFileDialog { InitialDirectory = initialDirectory, Title = title, Filter = filter, Multiselect = true };
        }

        internal DialogResult ShowDialog()
        {
            return dialog.ShowDialog();
        }

        internal IEnumerable<string> FileNames
        {
            get { return dialog.FileNames; }
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }
}
