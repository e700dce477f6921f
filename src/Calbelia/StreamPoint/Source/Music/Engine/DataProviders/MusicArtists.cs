/*
 * Serves artist listings to the generic data-provider layer. SelectItems forwards the query to
 * GetMusicArtists, which checks that both repository and query are present, logs the filter and
 * sort, and returns the result of SelectMusicArtists unchanged.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
	public class MusicArtists : MusicDataProvider, IDataProvider
	{
		public const string Name = "DataProviders.MusicArtists";

		[NonSerialized]
		private static Log Log = new Log();

		public MusicArtists (IMusicRepository musicRepository, ISource source)
			: base (musicRepository, source)
		{
		}

		#region IDataProvider Members
		public string[] PropertyNames {
			// Returns a fresh single-element array on each read.
			get { return new string[] { "Artist" }; }
		}

		ISource IDataProvider.Source {
			// Explicit implementation that exposes the Source held by the base class through the
			// IDataProvider interface.
			get { return Source; }
		}

		public IItemCollection SelectItems (Query query)
		{
			IItemCollection results = this.GetMusicArtists (m_repository, query);

			return results;
		}

		#endregion

		private IMusicArtistCollection GetMusicArtists (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);
			Require.IsNotNull (query);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			IMusicArtistCollection results = null;

			results = repository.SelectMusicArtists (query.Filter, query.Sort);

			return results;
		}
	}
}
