/*
 * Bundles the files to transfer with a flag that selects move instead of copy.
 */
using System.Collections.Generic;

namespace ClientCategorizer.Helpers
{
	/// <summary>
	/// Параметры для операций копирования/перемещения файлов
	/// </summary>
	public struct CParamCopyFiles
	{
		internal List<CFileViewResults> colFiles;
		public readonly bool isMove;

		internal CParamCopyFiles(List<CFileViewResults> coll, bool isMove_)
		{
			// The list is kept by reference, so later changes to it show through this struct.
			this.colFiles = coll;
			this.isMove = isMove_;
		}
	}
}
