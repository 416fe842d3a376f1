/*
 * Holds native summarizer and sentiment database pointers plus a summarizer mode, exposes the mode
 * read-only, and maps named-entity tag strings to NamedEntityType values; disposal with either
 * flag value runs the same DoDispose step.
 */
using System;
using System.Runtime.InteropServices;
using NsSemSDK;
using GalroTia.Renlatec.Summarization;


namespace GalroTia.Renlatec.DecisionMaking
{
	public sealed class Extractor : IDisposable
	{
		private unsafe ISumDB* _summarizerDb = null;
		private unsafe ISentimentDB* _sentimentDb = null;
        SummarizerMode _summarizerMode;

		private void EndClass()
		{
		}

		private void EndInterface()
		{
		}

        public SummarizerMode Mode
        {
            get
            {
                return _summarizerMode;
            }
        }

		/// <summary>
		/// Matching is exact and case-sensitive: "NE-org" yields OrganizationNamedEntity, while
		/// "ne-org", an unrecognised tag such as "NE-xyz", or null fails every test and gets
		/// NoneNamedEntity.
		/// </summary>
		private NamedEntityType LoadNamedEntityType(string type)
		{			
			if (type == "NE-pos")
				return NamedEntityType.PositionNamedEntity;
			else if (type == "NE-loc")
				return NamedEntityType.LocationNamedEntity;
			else if (type == "NE-age")
				return NamedEntityType.AgeNamedEntity;
			else if (type == "NE-nat")
				return NamedEntityType.NationalityNamedEntity;
			else if (type == "NE-org")
				return NamedEntityType.OrganizationNamedEntity;
			else if (type == "NE-event")
				return NamedEntityType.EventNamedEntity;
			// The chain restarts with a plain if here, but each earlier branch returns, so the
			// result matches one continuous else-if chain.
			if (type == "NE-date")
				return NamedEntityType.DateNamedEntity;
			else if (type == "NE-loc-misc")
				return NamedEntityType.LocationMiscNamedEntity;
			else if (type == "NE-dur")
				return NamedEntityType.DurationNamedEntity;
			else if (type == "NE-title")
				return NamedEntityType.TitleNamedEntity;
			else if (type == "NE-person")
				return NamedEntityType.PersonNamedEntity;
			else if (type == "NE-url")
				return NamedEntityType.UrlNamedEntity;
			else if (type == "NE-none")
				return NamedEntityType.NoneNamedEntity;

			return NamedEntityType.NoneNamedEntity;
		}

		private void DoDispose()
		{

		}


        /// <summary>
        /// Both branches do the same thing, so cleanup does not depend on the flag.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DoDispose();
            }
            else
            {
                DoDispose();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
	}
}
