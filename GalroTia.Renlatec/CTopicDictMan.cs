/*
 * Wraps a native topic configuration: Open loads it from a file into m_topic_conf, and TopicsCount
 * and GetTopicById then read through that pointer, so both need a successful Open first; Dispose
 * hands the pointer to Sem.Release.
 */
using System;
using NsSemSDK;


namespace GalroTia.Renlatec
{
	public partial class CTopicDictMan : ITopicDictMan, IDisposable
	{
		protected unsafe CSemTopicConfig * m_topic_conf;

		/// <summary>
		/// Reads the topics file at path; 0 is success.
		/// </summary>
		public unsafe int Open(string path)
		{
			return CSemTopicConfig.Load(path, out m_topic_conf);
		}

		public unsafe uint TopicsCount()
		{
			return m_topic_conf->Count;
		}

		public unsafe string GetTopicById(uint id)
		{
			return m_topic_conf->GetTopic(id);
		}

		protected unsafe virtual void Dispose(bool disposing)
		{
			if (m_topic_conf != null)
			{
				// Clearing the pointer after release makes a second Dispose do nothing.
				Sem.Release(m_topic_conf);
				m_topic_conf = null;
			}
		}

		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

	}
}
