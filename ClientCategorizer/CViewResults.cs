/*
 * Shows documents being categorized as rows of an owner-drawn ListView, grouped by category, with
 * one relevance column per category and a CFileViewResults object in each row's Tag. The expected
 * order is SetInitialState, then ColumnsCreate with the category list, then AddFileInQueue for
 * each file, which puts it in the In Queue group. OnFileCategorized or OnFileCategorizationError
 * then moves the row out of that group. Each result calls ColumnsCreate(null), which drops
 * category columns that scored zero unless an earlier call kept them. In pre-categorization mode,
 * results are stored in a list and announced through a static event, and the rows are left as they
 * are. Rows can be dragged between groups, and GetHtmlTable exports the groups as an HTML table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using gl = global::Common.gl;

using SortWrapper = global::ClientCategorizer.Helpers.SortWrapper;

namespace ClientCategorizer
{
	/// <summary>
	/// Implements Commands.IResults. Every method that reads a row's Tag expects a CFileViewResults
	/// there, and the cast in each one checks for it.
	/// </summary>
	public class CViewResults : ListView, Commands.IResults
	{
		/// <summary>
		/// Keys of the three fixed images in listIcons; file-extension keys are added beside them
		/// by GetIndexIcon.
		/// </summary>
		private const string formatNonProcessed = "formatNonProcessed";
		private const string formatInQueue = "formatInQueue";
		private const string formatUnderThreshold = "formatUnderThreshold";

		/// <summary>
		/// Static, so a subscriber hears about pre-categorization results from every instance of
		/// the control.
		/// </summary>
		public static event EventHandler eventCategoryInformationListChange;
		/// <summary>
		/// Caps how many file names the drag cursor lists; further selected files are not drawn.
		/// </summary>
		private const int maxCountFilesInCursor = 3;

		private int test;
		/// <summary>
		/// Cursor built for the drag in progress, shown by OnGiveFeedback and disposed when the
		/// next drag starts.
		/// </summary>
		private Cursor _Cursor;
		private ImageList listIcons;
		/// <summary>
		/// Category id to column position in the full layout, numbered from 1 after Name; position
		/// minus one indexes AllColumns.
		/// </summary>
		private readonly Dictionary<int, int> mapCategoryToColumn;
		/// <summary>
		/// Holds only categories whose CountDocuments is zero or more, kept in step by
		/// GroupAddInner.
		/// </summary>
		private readonly Dictionary<int, ListViewGroup> mapCategoryToGroup;
		/// <summary>
		/// Positions of the columns whose category scored exactly zero for the last file. Null
		/// after SetInitialState.
		/// </summary>
		private List<int> deleteColumns;
		/// <summary>
		/// Header texts that ColumnsCreate(null) never removes; each call adds every header still
		/// shown.
		/// </summary>
		private List<string> Requiredcolumns;
		/// <summary>
		/// Category names in column order, recorded by ColumnsCreate(list); entry i belongs to
		/// column i + 1.
		/// </summary>
		private List<string> AllColumns;
		/// <summary>
		/// Non-zero proximities of the last categorized file by category id, used to rescale scores
		/// to 100 for model-document projects.
		/// </summary>
		private Dictionary<int, double> recalculationProximity;
        public bool isDocuments
        {
            get
            {
                return Items.Count > 0;
            }
        }
		/// <summary>
		/// The fixed groups are created once and re-added after every Groups.Clear, so their
		/// headers and icons survive resets.
		/// </summary>
		private readonly ListViewGroup groupInQueue;
		private readonly ListViewGroup groupNonProcessed;
		private readonly ListViewGroup groupUnderThreshold;

		/// <summary>
		/// True until ColumnsCreate runs; GroupDelete and RenameHeader do nothing while it holds.
		/// </summary>
		private bool isStateInitial;
		public List<CategorizedInformation> _infoPrecategorization { get; private set; }
		public bool PreCategorize { get; private set; }


		/// <summary>
		/// The sender is a new object rather than this control, so handlers cannot tell which view
		/// raised it.
		/// </summary>
		private static void OnCategoryInformationListChange()
		{
			object sender = new object();
			EventArgs e = new EventArgs();
			if (eventCategoryInformationListChange != null)
			{
				eventCategoryInformationListChange(sender, e);
			}
		}

		//--------------------------------------------------------------------
		private bool _allowRowReorder = true;
		/// <summary>
		/// Reordering and accepting drops go together: the setter also switches AllowDrop.
		/// </summary>
		public bool AllowRowReorder
		{
			get
			{
				return _allowRowReorder;
			}
			set
			{
				_allowRowReorder = value;
				AllowDrop = value;
			}
		}

		//--------------------------------------------------------------------
		public CViewResults()
		{
			// Headers use default drawing while rows go through OnDrawSubItem.
			AllowRowReorder = true;
			OwnerDraw = true;
			DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(OnDrawColumnHeader);
			mapCategoryToColumn = new Dictionary<int, int>();
			mapCategoryToGroup = new Dictionary<int, ListViewGroup>();

			listIcons = new ImageList();

			//--------------------------------
			groupInQueue = new ListViewGroup("In Queue");
			groupNonProcessed = new ListViewGroup("Non-processed");
			groupUnderThreshold = new ListViewGroup("Uncategorized");

			// The image list is assigned before its images are added; SmallImageList refers to the
			// same ImageList, so the added images still appear.
			SmallImageList = listIcons;
			listIcons.Images.Add(formatNonProcessed, Properties.Resources.docUncategorized);
			listIcons.Images.Add(formatInQueue, Properties.Resources.documentInQueue);
			listIcons.Images.Add(formatUnderThreshold, Properties.Resources.documentModelDelete);

			DoubleBuffered = true;

			isStateInitial = true;

			_infoPrecategorization = new List<CategorizedInformation>();
			PreCategorize = false;
		}

		//--------------------------------------------------------------------
		protected void OnDrawItem2(DrawListViewItemEventArgs e)
		{
			e.DrawBackground();

			Rectangle rectIcon = e.Item.GetBounds(ItemBoundsPortion.Icon);
			Rectangle rectLabel = e.Item.GetBounds(ItemBoundsPortion.Label);
			e.Graphics.FillRectangle(Brushes.YellowGreen, rectIcon);
			e.Graphics.FillRectangle(Brushes.Azure, rectLabel);
			e.DrawDefault = false;
			e.Item.ForeColor = Color.Brown;
		}

		//--------------------------------------------------------------------
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			// Column 0 carries the file name and the moved-row marking; the other cells are
			// custom-drawn only when their sub-item has a Tag.
			if (e.ColumnIndex == 0)
			{
				CFileViewResults file;
				try
				{
					file = (CFileViewResults)e.Item.Tag;
				}
				catch (InvalidCastException)
				{
					gl.Assert(false);
					return;
				}
				// When InOriginalGroup is false, the row is drawn brown with state image 3. Column
				// 0 then always uses default drawing.
				// A colour is set only when it changes: setting it repaints the list.
				if (file.InOriginalGroup)
				{
					if (e.Item.ForeColor != DefaultForeColor)
						e.Item.ForeColor = DefaultForeColor;
					e.Item.StateImageIndex = -1;
				}
				else
				{
					if (e.Item.ForeColor != Color.Brown)
						e.Item.ForeColor = Color.Brown;
					e.Item.StateImageIndex = 3;
				}
				e.DrawDefault = true;
				return;
			}
			// A sub-item with a null Tag is drawn by the control; any other is drawn bold and
			// right-aligned in its own colour.
			e.DrawDefault = (e.SubItem.Tag == null);
			if (e.DrawDefault)
				return;

			// A bold copy of the sub-item font, disposed once the text is drawn.
			Font font = new Font(e.SubItem.Font, FontStyle.Bold);
			SizeF size = e.Graphics.MeasureString(e.SubItem.Text, font);
			PointF point1 = e.Bounds.Location;
			PointF point2 = new PointF(point1.X + e.Bounds.Width - size.Width - 2f,
							point1.Y + (e.Bounds.Height - size.Height) / 2);
			e.DrawBackground();
			using (SolidBrush brush = new SolidBrush(e.SubItem.ForeColor))
			using (StringFormat format = new StringFormat() { Alignment = StringAlignment.Far })
				e.Graphics.DrawString(e.SubItem.Text, font, brush, e.Bounds, format);
			font.Dispose();
		}

		//--------------------------------------------------------------------
		private void OnDrawColumnHeader(Object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		//--------------------------------------------------------------------
		protected override void OnDragDrop(DragEventArgs e)
		{
			// A drop counts only when the pointer is over a row and the data is a CDataDragList;
			// the files go to that row's group, which is then re-sorted.
			base.OnDragDrop(e);

			if (!AllowRowReorder)
				return;
			ListViewItem itemHover;
			bool isItem = IsOverItem(out itemHover);
			if (!isItem)
				return;

			if (!e.Data.GetDataPresent(typeof(CDataDragList)))
				return;

			//Перенести в новую группу
			CDataDragList dragListFiles = (CDataDragList)e.Data.GetData(typeof(CDataDragList));
			if (dragListFiles == null)
				return;
			// Dropping on any row of a group targets the whole group, not a position within it.
			ListViewGroup groupTarget = itemHover.Group;
			List<CFileViewResults> listFiles = dragListFiles.GetListFiles();
			foreach (CFileViewResults file in listFiles)
			{
				file.MoveToGroup(groupTarget);
			}
			// отсортировать
			SortItems(groupTarget);
		}


		//--------------------------------------------------------------------
		private void SortItems()
		{
			// Re-sorts every group in turn.
			foreach (ListViewGroup group in this.Groups)
			{
				SortItems(group);
			}
		}
		//--------------------------------------------------------------------
		private static void SortItems(ListViewGroup group)
		{
			// Each item is wrapped with column 0 as the sort key, sorted over the full range by
			// SortComparer, and re-added to the group in that order.
			ArrayList sortedItems = new ArrayList();
			foreach (ListViewItem item in group.Items)
			{
				sortedItems.Add(new SortWrapper(item, 0));
			}
			sortedItems.Sort(0, sortedItems.Count, new SortWrapper.SortComparer(true));
			group.Items.Clear();
			for (int i = 0; i < sortedItems.Count; i++)
			{
				group.Items.Add(((SortWrapper)sortedItems[i]).sortItem);
			}
		}
		//--------------------------------------------------------------------
		private void MoveFromGroup(ListViewItem item, ListViewGroup sourceGroup, ListViewGroup targetGroup)
		{
			// Re-sorts both groups a move touched.
			SortItems(sourceGroup);
			SortItems(targetGroup);
		}
		//--------------------------------------------------------------------
		private bool IsOverItem(out ListViewItem itemHover)
		{
			// Reads the current mouse position in screen coordinates and converts it to client
			// coordinates, so it needs no drag event arguments.
			Point ptClient = PointToClient(System.Windows.Forms.Control.MousePosition);
			ListViewHitTestInfo hti = HitTest(ptClient.X, ptClient.Y);
			if (hti.Item == null)
			{
				itemHover = null;
				return false;
			}
			itemHover = hti.Item;
			return true;
		}

		//--------------------------------------------------------------------
		protected override void OnDragOver(DragEventArgs e)
		{
			// While dragging, the row under the pointer is scrolled into view, made the only
			// selection and focused, so the target group is visible. A CDataDragList is accepted
			// only over a row; other data goes to the base handler.
			if (!AllowRowReorder)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			ListViewItem itemHover;
			bool isItem = IsOverItem(out itemHover);
			if (isItem)
			{
				itemHover.EnsureVisible();
				SetSelectedItem(itemHover);
				Focus();
			}

			if (e.Data.GetDataPresent(typeof(CDataDragList)))
			{
				e.Effect = isItem ? DragDropEffects.All : DragDropEffects.None;
				return;
			}
			base.OnDragOver(e);
		}

		//-----------------------------------------------------------------
		private void SetSelectedItem(ListViewItem item)
		{
			// Clears the selection first so the hovered row is the only one selected.
			SelectedItems.Clear();
			item.Selected = true;
		}

		//-----------------------------------------------------------------
		protected override void OnDragEnter(DragEventArgs e)
		{
			// A CDataDragList entering is offered Move; anything else goes to the base handler.
			if (!AllowRowReorder)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			if (e.Data.GetDataPresent(typeof(CDataDragList)))
			{
				e.Effect = DragDropEffects.Move;
				return;
			}
			base.OnDragEnter(e);
		}

		//--------------------------------------------------------------------
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// The dragged set is the current selection, taken when the drag starts.
			base.OnItemDrag(e);

			if (!AllowRowReorder)
				return;
			CDataDragList dragListFiles = new CDataDragList(SelectedItems);
			// The cursor is built before DoDragDrop because that call blocks until the drag ends,
			// and OnGiveFeedback shows the cursor meanwhile. The last drag's cursor goes first.
			if (_Cursor != null)
				_Cursor.Dispose();
			_Cursor = CursorCreate(dragListFiles.GetListFiles());
			DoDragDrop(dragListFiles, DragDropEffects.Copy);
		}

		//------------------------------------------------------------------
		protected override void OnGiveFeedback(GiveFeedbackEventArgs eventArg)
		{
			// The custom cursor replaces the default one only while a drop effect is allowed;
			// otherwise the system no-drop cursor shows.
			base.OnGiveFeedback(eventArg);

			if (_Cursor == null)
				return;
			if (eventArg.Effect == DragDropEffects.None)
				return;
			eventArg.UseDefaultCursors = false;
			Cursor.Current = _Cursor;
		}

		//--------------------------------------------------------------------
		private Cursor CursorCreate(List<CFileViewResults> listFiles)
		{
			// Calculate the width and height needed to list the names of the files
			SizeF sizeName, sizeNames;
			sizeNames = new SizeF();
			Font font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
			using (Bitmap tempImage = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(tempImage))
			{
				// Count of names drawn: the smaller of the file count and three.
				int countNames = listFiles.Count < maxCountFilesInCursor ? listFiles.Count : maxCountFilesInCursor;
				for (int i = 0; i < countNames; i++)
				{
					// Width is the widest name and height the sum of name heights. For names
					// measuring 80×15 and 120×15, the bitmap is 120×30.
					sizeName = g.MeasureString(listFiles[i].Name, Control.DefaultFont);
					if (sizeNames.Width < sizeName.Width)
					{
						sizeNames.Width = sizeName.Width;
					}
					sizeNames.Height += sizeName.Height;
				}
			}

			// Create a bitmap for drawing our strings (needed to create the cursor)
			Bitmap bitmap;
			// Rounding up keeps fractional text widths inside the bitmap.
			int bmWidth = (int)Math.Ceiling(sizeNames.Width);
			int bmHeight = (int)Math.Ceiling(sizeNames.Height);
			bitmap = new Bitmap(bmWidth, bmHeight);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				float yPos = 0f;
				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

				// Get our height
				float height = graphics.MeasureString("AAA", Control.DefaultFont).Height;
				// Draw our strings
				int countNames = listFiles.Count < maxCountFilesInCursor ? listFiles.Count : maxCountFilesInCursor;
				for (int i = 0; i < countNames; i++)
				{
					graphics.DrawString(listFiles[i].Name, Control.DefaultFont, Brushes.Black, 0f, yPos);
					yPos += height;
				}
			}

			// Create our returned Cursor with our Graphic
			font.Dispose();
			// Hot spot at the top-left, so the names trail below and right of the pointer.
			Cursor cursor = gl.CreateCursor(bitmap, 0, 0);
			bitmap.Dispose();
			return cursor;
		}
		//==========================================================================
		//--------------------------------------------------------------------
		// Begin Model Document Category
		//--------------------------------------------------------------------
		#region Model Document Category - методы просмотра

		//--------------------------------------------------------------------
		public void SetInitialState()
		{
			// deleteColumns is set to null so that the next ColumnsCreate(null) removes every
			// category column not yet required.
			BeginUpdate();

			// Repaint is suspended around the reset. mapCategoryToGroup is cleared inside
			// SetInitialStateGroups.
			Items.Clear();
			Groups.Clear();
			Columns.Clear();
			mapCategoryToColumn.Clear();

			SetInitialStateGroups();
			Requiredcolumns = new List<string>();
			deleteColumns = null;

			this.EndUpdate();
			// Set after EndUpdate, so GroupDelete and RenameHeader are ignored until columns are
			// built again.
			isStateInitial = true;
		}
		//-------------------------------------------------------------------
		public void SetInitialStateGroups()
		{
			// Re-adds the three fixed groups and a provisional Name and Relevance column pair,
			// which ColumnsCreate replaces.
			mapCategoryToGroup.Clear();

			Groups.Add(groupInQueue);
			Groups.Add(groupNonProcessed);
			Groups.Add(groupUnderThreshold);
			/*Use the following code to create a column header for the name of a file*/
			Columns.Add("Name", 230);
			/*Use the following code to create a column header for the value of the relevance category*/

			Columns.Add("Relevance", 70);
		}

		//--------------------------------------------------------------------
		internal void ColumnsCreate(List<CCategory> colCategory)
		{
			// Given a list, rebuilds the whole layout. Given null, rebuilds from AllColumns and
			// trims it. Both paths then re-place row sub-items under the shown columns.
			BeginUpdate();
			if (colCategory != null)
			{
				Columns.Clear();
				mapCategoryToColumn.Clear();

				// For categories A (id 7, 2 documents), B (id 9, -1) and C (id 4, 0), the columns
				// are Name, A, C and the map becomes {7→1, 4→2}. AllColumns becomes [A, C], and B
				// gets no group.
				int columnIndex = 1;
				ColumnHeader columnName = Columns.Add("Name");
				columnName.Width = 150;
				columnName.TextAlign = HorizontalAlignment.Center;
				columnName.Tag = 0;
				AllColumns = new List<string>();
				foreach (CCategory category in colCategory)
				{
					GroupAddInner(category);

					// A negative CountDocuments marks a category that gets neither a column nor a
					// group.
					if (category.CountDocuments < 0)
						continue;
					// определяем его Id Категории.
					/*Присваиваем целочисленную начальную переменную idCategory значение, которое хранится в переменной category.ident.*/
					int idCategory = category.ident;
					// The column key is the category name; RenameHeader later finds the header by
					// this key after its text changes.
					ColumnHeader columnProx = Columns.Add(category.name, category.name);
					AllColumns.Add(category.name);
					columnProx.TextAlign = HorizontalAlignment.Right;
					columnProx.Tag = idCategory;
					mapCategoryToColumn.Add(idCategory, columnIndex++);
				}
			}
			else
			{
				// For AllColumns [A, B, C], Requiredcolumns [Name, A] and deleteColumns [2], B is
				// removed, leaving Name, A, C. Requiredcolumns becomes [Name, A, C], so those
				// columns stay on later calls.
				List<ColumnHeader> colRemove = new List<ColumnHeader>();
				Columns.Clear();
				ColumnHeader columnName = Columns.Add("Name");
				columnName.Width = 150;
				columnName.TextAlign = HorizontalAlignment.Center;
				columnName.Tag = 0;
				if (Columns.Count < 40)
				{
					foreach (string c in AllColumns)
					{
						ColumnHeader columnProx = Columns.Add(c, c);
						columnProx.TextAlign = HorizontalAlignment.Right;
					}
				}

				// deleteColumns holds indices into the full layout just rebuilt. These match
				// mapCategoryToColumn because both follow AllColumns order. Without deleteColumns,
				// every category column is a removal candidate.
				if (deleteColumns != null)
				{
					foreach (int value in deleteColumns)
					{
						colRemove.Add(Columns[value]);
					}
				}
				else
				{
					for (int i = 1; i < Columns.Count; i++)
					{
						colRemove.Add(Columns[i]);
					}
				}

				foreach (ColumnHeader column in colRemove)
				{
					// Columns are matched to Requiredcolumns by displayed text.
					if (Requiredcolumns.IndexOf(column.Text) == -1)
					{
						Columns.Remove(column);
					}
				}

				foreach (ColumnHeader column in Columns)
				{
					if (Requiredcolumns.IndexOf(column.Text) == -1)
					{
						Requiredcolumns.Add(column.Text);
					}
				}
			}
			// Removing a column leaves the sub-items in place, so each row's named sub-items are
			// put under the shown columns by key; those of columns not shown follow them.
			foreach (ListViewItem item in Items)
			{
				List<ListViewItem.ListViewSubItem> named = new List<ListViewItem.ListViewSubItem>();
				for (int i = 1; i < item.SubItems.Count; i++)
				{
					if (!String.IsNullOrEmpty(item.SubItems[i].Name))
						named.Add(item.SubItems[i]);
				}
				// Rows already under the shown columns, and rows with no scores yet, stay as they are.
				bool inPlace = true;
				for (int i = 1; i < Columns.Count && inPlace; i++)
					inPlace = i < item.SubItems.Count && item.SubItems[i].Name == Columns[i].Name;
				if (inPlace || named.Count == 0)
					continue;
				while (item.SubItems.Count > 1)
					item.SubItems.RemoveAt(1);
				for (int i = 1; i < Columns.Count; i++)
				{
					// Each named sub-item is used once, and a shown column with no score gets an
					// empty one. A row holding A, B, C under columns Name, A, C becomes name, A,
					// C, then B.
					ListViewItem.ListViewSubItem subItem = named.Find(sub => sub.Name == Columns[i].Name);
					named.Remove(subItem);
					item.SubItems.Add(subItem ?? new ListViewItem.ListViewSubItem());
				}
				named.ForEach(sub => item.SubItems.Add(sub));
			}
			EndUpdate();
			// Set on both paths, which turns on GroupDelete and RenameHeader.
			isStateInitial = false;
		}

		//--------------------------------------------------------------------
		private void GroupAddInner(CCategory category)
		{
			// Groups are created once per category id, so an existing group keeps its rows when
			// ColumnsCreate runs again.
			bool containsGroup = mapCategoryToGroup.ContainsKey(category.ident);
			if (category.CountDocuments < 0)
			{
				if (containsGroup)
				{
					mapCategoryToGroup.Remove(category.ident);
				}
			}
			else
			{
				if (!containsGroup)
				{
					// добавляем группу в отображение
					ListViewGroup group = new ListViewGroup(category.name);
					Groups.Add(group);
					// добавляем категорию в коллекцию
					mapCategoryToGroup.Add(category.ident, group);
				}
			}
		}
		#endregion
		//--------------------------------------------------------------------
		// Начало Методы Model Document Category
		//--------------------------------------------------------------------
		#region Model Document Category - методы обработчики
		//--------------------------------------------------------------------
		public void GroupDelete(int idCategory)
		{
			// Does nothing before columns are built or for an unknown id. The group's rows go to
			// Non-processed before the group is removed.
			if (isStateInitial)
				return;
			if (!mapCategoryToGroup.ContainsKey(idCategory))
				return;
			// проверяем наличие группы
			ListViewGroup groupRemove = mapCategoryToGroup[idCategory];

			CFileViewResults file;
			// Files are collected first so the enumeration of the group's items ends before any
			// file is regrouped.
			List<CFileViewResults> listFiles = new List<CFileViewResults>();

			this.BeginUpdate();
			foreach (ListViewItem item in groupRemove.Items)
			{
				try
				{
					file = (CFileViewResults)item.Tag;
				}
				catch (InvalidCastException)
				{
					gl.Assert(false);
					continue;
				}

				listFiles.Add(file);
			}
			foreach (CFileViewResults file2 in listFiles)
			{
				file2.SetGroup(groupNonProcessed);
			}

			// Удалить  категорию из отображения/ Delete Category
			Groups.Remove(groupRemove);
			mapCategoryToGroup.Remove(idCategory);

			this.EndUpdate();
		}

		//--------------------------------------------------------------------
		public ListViewItem AddFileInQueue(string pathFile)
		{
			// The row text is the file name, and the tooltip holds the full path that icon lookup
			// and GetHtmlTable read back.
			ListViewItem item;
			item = Items.Add(Path.GetFileName(pathFile));


			CFileViewResults file = new CFileViewResults(pathFile, item);
			item.Tag = file;
			item.ImageIndex = GetIndexIcon(formatInQueue);
			item.Group = groupInQueue;
			item.ToolTipText = pathFile;
			// One empty sub-item per column is added after the built-in first one. With 3 columns,
			// the row has 4 sub-items.
			for (int i = 0; i < Columns.Count; i++)
			{
				item.SubItems.Add("");
			}
			return item;
		}

		//--------------------------------------------------------------------
		public bool RenameHeader(int idCategory, string nameNew)
		{
			// Returns true while nothing is built yet and false for an id with no column.
			if (isStateInitial)
				return true;

			if (!mapCategoryToColumn.ContainsKey(idCategory))
				return false;
			int column = mapCategoryToColumn[idCategory];
			// Removed columns shift the shown ones, so the header is found by its key, the name it
			// was built with, which a rename leaves as it is.
			foreach (ColumnHeader header in Columns)
			{
				// AllColumns[column - 1] is the key the header was created with.
				if (header.Name == AllColumns[column - 1])
					header.Text = nameNew;
			}
			mapCategoryToGroup[idCategory].Header = nameNew;
			return true;
		}
		//--------------------------------------------------------------------
		private ListViewItem GetFileFromQueue(string pathFile)
		{
			// Searches only the In Queue group, comparing paths with string.CompareTo, so a row
			// that has already left the queue is not found.
			CFileViewResults file;
			foreach (ListViewItem item in groupInQueue.Items)
			{
				file = item.Tag as CFileViewResults;
				if ((file != null) && (file.Path.CompareTo(pathFile) == 0))
					return item;
			}
			return null;
		}

		//-------------------------------------------------------------------
		internal void OnFileCategorizationError(ServerInterface.FilePathInfo infoFile)
		{
			// Errors for files no longer queued are ignored. Otherwise the row goes to
			// Non-processed with its icon, and the column layout is re-applied.
			ListViewItem item = GetFileFromQueue(infoFile.Path);
			if (item == null)
				return;

			CFileViewResults file = item.Tag as CFileViewResults;
			if (file == null)
				return;

			file.MoveToGroup(groupNonProcessed);
			item.ImageIndex = GetIndexIcon(formatNonProcessed);
			ColumnsCreate(null);
		}

		//--------------------------------------------------------------------
		internal void OnCategorizationCancel()
		{
			// The queued items are copied out first because removing them changes the group's item
			// collection during the loop.
			ListViewItem[] arrayItems = new ListViewItem[groupInQueue.Items.Count];
			groupInQueue.Items.CopyTo(arrayItems, 0);
			foreach (ListViewItem item in arrayItems)
			{
				Items.Remove(item);
			}
		}

		#endregion
		//--------------------------------------------------------------------
		internal void OnFileCategorized(ServerInterface.FileCategorizedInfo fileCategorized, ServerInterface.TYPE_PROJECT typeProject)
		{
			// Normal mode writes scores into the queued row and picks its group.
			// Pre-categorization mode only records the result.
			if (!PreCategorize)
			{
				ListViewItem item = GetFileFromQueue(fileCategorized.Path);
				if (item == null)
					return;

				CFileViewResults file = item.Tag as CFileViewResults;
				if (file == null)
					return;

				recalculationProximity = new Dictionary<int, double>();

				// Reset for each file, so only this file's zero scores are removal candidates in
				// the next ColumnsCreate(null).
				deleteColumns = new List<int>();

				List<ServerInterface.ProximityInfo> proximity = fileCategorized.colProximity;
				// With no proximities, the row goes to Non-processed and the method returns before
				// the column layout is touched.
				if (proximity.Count == 0)
				{
					// никуда не подошел файл
					file.MoveToGroup(groupNonProcessed);
					item.ImageIndex = GetIndexIcon(formatNonProcessed);
					return;
				}
				else
				{
					item.ImageIndex = GetIndexIcon(Path.GetExtension(item.ToolTipText));
				}

				ServerInterface.ProximityInfo prox;
				int idCategory;
				// The Threshold setting is a percentage; 30 becomes 0.30 here.
				double minThreshold = Properties.Settings.Default.Threshold / 100.0;
				for (int i = 0; i < proximity.Count; i++)
				{
					prox = proximity[i];
					idCategory = prox.IdCategory;
					//нху этого не может быть
					if (!mapCategoryToColumn.ContainsKey(idCategory))
						continue;

					// A zero score marks its column for removal; any other score is kept for
					// rescaling.
					if (prox.Proximity == 0)
					{
						deleteColumns.Add(mapCategoryToColumn[idCategory]);

					}
					else
					{
						recalculationProximity.Add(idCategory, prox.Proximity);
					}


					//список заполняем
					int column = mapCategoryToColumn[idCategory];
					// A row laid out under fewer columns gets empty sub-items up to this one.
					while (item.SubItems.Count <= column)
						item.SubItems.Add("");
					// "P" formats a fraction as a percentage, such as 0.4567 as 45.67 % under
					// en-US. The Name ties the cell to its column for later re-layout.
					item.SubItems[column].Text = prox.Proximity.ToString("P");
					item.SubItems[column].Name = AllColumns[column - 1];
					// The first proximity decides the group. At a threshold of 30, a score of
					// 0.29996 rounds to 0.3 and the file joins that category's group.
					if (i == 0)
					{
						// меняем подгруппу  самая высокая релевантность категоризации
						if (Math.Round(prox.Proximity, 4) < minThreshold)
						{
							file.SetGroup(groupUnderThreshold);
						}
						else if (mapCategoryToGroup.ContainsKey(idCategory))
						{
							file.SetGroup(mapCategoryToGroup[idCategory]);
						}
					}
				}

				// Scores are rescaled to sum to 100. Scores of 0.2 and 0.6 become 25% and 75%, and
				// 75 is compared with the unscaled threshold percentage. When every score was
				// zero, no category wins and the file is Uncategorized.
				if (typeProject == ServerInterface.TYPE_PROJECT.TYPE_PROJECT_MODEL_DOCUMENT)
				{
					double valueOverall = 0;
					double threshold = Properties.Settings.Default.Threshold;
					double maxValue = -1;
					int idCategoryMax = -1;
					double valueRounded;
					string valueText;
					//нормализация корректировка по 100 процентов
					foreach (var pair in recalculationProximity)
					{
						valueOverall += pair.Value;
					}
					foreach (var pair in recalculationProximity)
					{

						var value = pair.Value;
						value = 100 * value / valueOverall;
						if (value > maxValue)
						{
							maxValue = value;
							idCategoryMax = pair.Key;
						}
						var column = mapCategoryToColumn[pair.Key];
						valueRounded = Math.Round(value, 2);
						valueText = valueRounded.ToString() + "%";
						item.SubItems[column].Text = valueText;
					}

					if ((idCategoryMax != -1) && (maxValue >= threshold))
					{
						file.SetGroup(mapCategoryToGroup[idCategoryMax]);
					}
					else
					{
						file.SetGroup(groupUnderThreshold);
					}
				}

				// Re-applies column removal after each categorized file.
				ColumnsCreate(null);
			}
			else
			{
				// The row stays in the In Queue group. The proximities and path are kept until
				// ClearCategorizedInformation, and subscribers are notified.
				CategorizedInformation infoPrecategorization = new CategorizedInformation(fileCategorized.colProximity, fileCategorized.Path);
				_infoPrecategorization.Add(infoPrecategorization);
				OnCategoryInformationListChange();
			}
		}
		public void PreCategorizeSetValue(bool value)
		{
			PreCategorize = value;
		}
		public void ClearCategorizedInformation()
		{
			_infoPrecategorization.Clear();
		}
		//--------------------------------------------------------------------
		private int GetIndexIcon(string format)
		{
			// Icons are cached by key, so a new extension such as ".pdf" adds an entry only on
			// first use. When the shell returns no icon, the assertion fires and the Non-processed
			// icon's index is returned.
			if (!listIcons.Images.ContainsKey(format))
			{
				Icon icon = CShellIcon.GetIcon(format, true);
				if (icon == null)
				{
					gl.Assert(false);
					return listIcons.Images.IndexOfKey(formatNonProcessed);
				}
				listIcons.Images.Add(format, Properties.Resources.document);
			}
			return listIcons.Images.IndexOfKey(format);
		}
		//--------------------------------------------------------------------
		public List<CFileViewResults> GetColFiles()
		{
			// Rows without a CFileViewResults tag are skipped. The order is that of Items.
			List<CFileViewResults> listFiles = new List<CFileViewResults>();
			CFileViewResults file;
			foreach (ListViewItem item in Items)
			{
				file = item.Tag as CFileViewResults;
				if (file != null)
					listFiles.Add(file);
			}
			return listFiles;
		}

		//--------------------------------------------------------------------
		internal List<CCategoryResult> GetColCategory()
		{
			// One result per non-empty group, fixed groups included, named after the group header.
			List<CCategoryResult> listCategories = new List<CCategoryResult>();
			foreach (ListViewGroup group in Groups)
			{
				if (group.Items.Count <= 0)
					continue;
				CCategoryResult category = new CCategoryResult(group.Header);
				listCategories.Add(category);
				CFileViewResults file;
				foreach (ListViewItem item in group.Items)
				{
					file = item.Tag as CFileViewResults;
					if (file != null)
						category.AddFile(file);
				}
			}
			return listCategories;
		}
		//--------------------------------------------------------------------
		internal string GetHtmlTable()
		{
            // The header row renames Name to File Name and inserts File Path before column 1.
            // Columns Name, A, C give File Name, File Path, A, C, and colName becomes [A, C].
            int columnCount;
			string content;
            string format = " data-toggle=\"tooltip\" data-placement=\"top\" title=\"% - relevance\" ";
			List<string> colName = new List<string>();
			columnCount = this.Columns.Count;
			content = "<table class=\"table\" cellpadding=\"0\" cellspacing=\"1\" border=\"0\">";
			//заголовок
			content += "<TR>";
			int i = 0;
			// A File Path header is inserted before column 1, so the table has columnCount + 1
			// columns. colName keeps the headers after Name, in order.
			foreach (ColumnHeader column in this.Columns)
			{
                if (i == 1)
                {
                    content += "<TH  bgcolor=\"#ffffff\">File Path</TH>";
                }
                if (column.Text != "Name")
				{
					content += $"<TH  bgcolor=\"#ffffff\" style=\"text-align: center;\">" + WebUtility.HtmlEncode(column.Text) + "</TH>";
				}
				else
				{
                    content += $"<TH  bgcolor=\"#ffffff\">File Name</TH>";
                }
                if (i > 0)
					colName.Add(column.Text);

                i++;
			}
			content += "</TR>";

			//содержимое таблицы
			i = 0;
			int numberCategory = 0;
			foreach (ListViewGroup group in this.Groups)
			{
				if (group.Items.Count <= 0)
					continue;
				numberCategory++;
				// The first non-empty group's title spans every column. Later groups' titles span
				// the two name and path columns and are followed by the score headers repeated.
				if (numberCategory == 1)
				{
					content += $"<TR align=left><TD  bgcolor=\"#404040\" border=\"0\" colspan={columnCount + 1}><b id=\"tt\">" + "Category: " + WebUtility.HtmlEncode(group.Header) + "</b></TD></TR>";
				}
				else
				{
					content += $"<TR align=left><TD  bgcolor=\"#404040\" border=\"0\" colspan=2><b id=\"tt\">" + "Category: " + WebUtility.HtmlEncode(group.Header) + "</b></TD>";
				}

				// формируем строку заголовка

				if (numberCategory != 1)
				{
					foreach (string name in colName)
					{
						content += $"<TD align=center bgcolor=\"#404040\"><b id=\"tt\">" + WebUtility.HtmlEncode(name) + "</b></TD>";
					}
				}
				content += "</TR>";

				content += "<TR>";
				foreach (ListViewItem item in group.Items)
				{
					int countCells = 0;

					string style = "";
					content += "<TR>"; /*Вывод строк таблицы с категориями и сходством/Display of the table rows categories and similarity*/
					foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
					{
						if (countCells == 0)
						{
							content += "<TD bgcolor=\"#ffffff\"" + style + ">" + WebUtility.HtmlEncode(subItem.Text) + "</TD>";
							countCells++;
							i++;
						}
						else
						{
							int j = countCells - 1;
							// A score cell is written only when its sub-item name matches the next
							// expected column. Sub-items A, C, B under colName [A, C] give cells A
							// and C, and B is skipped.
							if (j < colName.Count && colName[j] == subItem.Name && countCells < columnCount)
							{
								if (countCells++ > 0)
								{
									style = " width=90 align=center";
								}

								// The path cell comes just before the first matched score. A row
								// with no matched score gets only its name cell.
								if (i == 1)
								{
									// Paths longer than 30 characters show their first 30 and a
									// trailing ellipsis, with the full path kept in the link and
									// title.
									if (item.ToolTipText.Length <= 30)
                                    {
                                        content += $"<TD bgcolor=\"#ffffff\"><a href=\"" + WebUtility.HtmlEncode(item.ToolTipText) + "\">" + WebUtility.HtmlEncode(item.ToolTipText) + "</a></TD>";
                                    }
                                    else
									{
                                        string pathShort = item.ToolTipText.Substring(0,30);
                                        content += $"<TD bgcolor=\"#ffffff\"><a href=\"" + WebUtility.HtmlEncode(item.ToolTipText) + "\" title=\"" + WebUtility.HtmlEncode(item.ToolTipText) + "\">" + WebUtility.HtmlEncode(pathShort) + "...</a></TD>";
                                    }
								}

                                // Cells whose text ends in '%' also get the relevance tooltip
                                // attributes.
                                if (subItem.Text[subItem.Text.Length - 1] == '%')
								{
									content += "<TD bgcolor=\"#ffffff\"" + style + format + ">" + WebUtility.HtmlEncode(subItem.Text) + "</TD>";
								}
								else
								{
									content += "<TD bgcolor=\"#ffffff\"" + style + ">" + WebUtility.HtmlEncode(subItem.Text) + "</TD>";
								}
								i++;
							}
						}
					}
					content += "</TR>";
					i = 0;
				}
				content += "</TR>";
			}
			content += "</TR>";

			//окончание таблицы
			content += "</TABLE>";

			return content;
		}
		public event EventHandler CountChanged;

		/// <summary>
		/// Same test as isDocuments: true when the list holds at least one row.
		/// </summary>
		public bool IsDocumentsPresent()
		{
			return this.Items.Count > 0;
		}
	}
}
