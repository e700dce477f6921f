/*
 * Serves genre listings to the generic data-provider layer. SelectItems forwards to
 * GetMusicGenres, which requires a repository and a query, logs the filter and sort, and returns
 * the result of SelectMusicGenres as the item collection.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
	public class MusicGenres : MusicDataProvider, IDataProvider
	{
		public const string Name = "DataProviders.MusicGenres";
		[NonSerialized]
		private static Log Log = new Log();

		public MusicGenres (IMusicRepository musicRepository, ISource source)
			: base (musicRepository, source)
		{
		}

		#region IDataProvider Members
		public string[] PropertyNames {
			// Genre is the only property name reported; a new array is returned on every read.
			get { return new string[] { "Genre" }; }
		}

		ISource IDataProvider.Source {
			// Exposed explicitly so IDataProvider callers reach the Source set up by the base
			// constructor.
			get { return Source; }
		}

		public IItemCollection SelectItems (Query query)
		{
			IItemCollection results = this.GetMusicGenres (m_repository, query);

			return results;
		}
		#endregion

		private IMusicGenreCollection GetMusicGenres (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);
			Require.IsNotNull (query);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			IMusicGenreCollection results = null;

			results = repository.SelectMusicGenres (query.Filter, query.Sort);

			return results;
		}
	}
}
