/*
 * Gathers the file results attached to the list view items selected for a drag, so the drop side
 * can read them back as one list through GetListFiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ClientCategorizer
{
	/// <summary>
	/// Создается при перетаскивании мышкой с panelFiles на panelFiles
	/// </summary>
	class CDataDragList
	{
		private int IdCategory
		{
			get;
			set;
		}

		public CDataDragList(ICollection colSelectedItems)
		{
			this.listFiles = new List<CFileViewResults>();

			foreach (ListViewItem lvi in colSelectedItems)
			{
				CFileViewResults fvr;

				try
				{
					// An item whose Tag is not a file result fails the assert in debug builds and
					// is skipped, so the list holds only file results.
					fvr = (CFileViewResults)lvi.Tag;
				}
				catch (System.InvalidCastException)
				{
					// Фактически никогда.
					System.Diagnostics.Debug.Assert(false);

					continue;
				}

				this.listFiles.Add(fvr);
			}
		}

		internal List<CFileViewResults> GetListFiles()
		{
			return this.listFiles;
		}

		private List<CFileViewResults> listFiles;
	}
}
