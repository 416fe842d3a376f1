/*
 * Keeps a named, ordered list of files that AddFile appends to and DequeueFile drains from the
 * front, so files leave in the order they arrived. All three list operations share one lock, so
 * calls from several threads do not interleave.
 */
using System.Collections.Generic;
using System.Linq;

namespace ClientCategorizer
{
	public class CCategoryResult
	{
		internal string 
			Name{get; private set;}
		List<CFileGeneral> 
			colFile;
		internal CFileGeneral 
			this[int index]{get{ return colFile[index];}}

		internal int 
			CountFiles{ get{ return colFile.Count;} }

		private readonly object synchronization = new object();

		internal CCategoryResult(string name)
		{
			this.Name = name;
			colFile = new List<CFileGeneral>();
		}

		internal void
			AddFile(CFileGeneral file)
		{
			lock(synchronization)
			{
				colFile.Add(file);
			}
		}

		internal CFileGeneral
			PeekFile()
		{
			lock (synchronization)
			{
				if(colFile.Count > 0)
				{
					return colFile.First();
				}
				
				return null;
			}
		}

		internal CFileGeneral
			DequeueFile()
		{
			lock (synchronization)
			{
				if (colFile.Count > 0)
				{
					var ret = colFile.First();
					colFile.RemoveAt(0);
					return ret;
				}

				// An empty list yields null here rather than an exception, as PeekFile does.
				return null;
			}
		}


	}
}
