/*
 * Wraps a native preformatted document handed in by internal code, reads its topics into managed
 * DocumentTopicInfo values, and on any cleanup path logs and clears the pointer without calling a
 * native release.
 */
using System;
using System.Runtime.InteropServices;
using NsSemSDK;

namespace GalroTia.Renlatec.Preformatting
{
	public sealed class Document : IDisposable
	{
		private unsafe IPrefDocument* prefDocument = null;

		internal unsafe Document(IPrefDocument* piPrefDocument)
		{
			this.prefDocument = piPrefDocument;
		}

		/// <summary>
		/// The topics found in the document, heaviest first.
		/// </summary>
		public unsafe DocumentTopicInfo[] GetAllTopicsInfo()
		{
			// Sized once from the native count, so zero topics gives an empty array; each index
			// yields the topic text plus its weight through the out parameter.
			DocumentTopicInfo[] result = new DocumentTopicInfo[this.prefDocument->GetTopicsCount()];
			for (int i = 0; i < result.Length; i++)
			{
				double weight;
				string topic = this.prefDocument->GetTopic(i, out weight);
				result[i] = new DocumentTopicInfo(topic, weight);
			}
			return result;
		}

		private unsafe void EndClass()
		{
			if (this.prefDocument != null)
			{
				CLogger.Log("Destroying PrefDocument.");
				this.prefDocument = null;
			}
		}

		private unsafe void EndInterface()
		{
			if (this.prefDocument != null)
			{
				CLogger.Log("Destroying PrefDocument.");
				this.prefDocument = null;
			}
		}

		private unsafe void DoDispose()
		{
			if (this.prefDocument != null)
			{
				CLogger.Log("Destroying PrefDocument.");
				this.prefDocument = null;
			}
		}

		/// <summary>
		/// Both branches end the same way: true clears inline, while false goes through
		/// EndInterface, which performs the identical check, log and null-out.
		/// </summary>
		protected unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (this.prefDocument != null)
				{
					CLogger.Log("Destroying PrefDocument.");
					this.prefDocument = null;
				}
			}
			else
			{
				EndInterface();
			}
		}

		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
