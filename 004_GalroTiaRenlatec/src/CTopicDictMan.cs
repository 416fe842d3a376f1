using System;
using NsSemSDK;


namespace GalroTia.Renlatec
{
	public partial class CTopicDictMan : ITopicDictMan, IDisposable
	{
		/// <summary>
		/// Protected, so subclasses can reach the native topic configuration pointer.
		/// </summary>
		protected unsafe CSemTopicConfig * m_topic_conf;

		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

	}
}
