/*
 * Serves album listings to the generic data-provider layer. SelectItems passes the query to a
 * private helper, which logs the filter and sort and returns the result of SelectMusicAlbums
 * unchanged, using the repository held by the MusicDataProvider base.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
	public class MusicAlbums : MusicDataProvider, IDataProvider
	{
		public const string Name = "DataProviders.MusicAlbums";
		[NonSerialized]
		private static Log Log = new Log();

		public MusicAlbums (IMusicRepository musicRepository, ISource source)
			: base (musicRepository, source)
		{
		}

		#region IDataProvider Members
		public string[] PropertyNames {
			// A new array is built on each read, so callers may modify the returned array without
			// affecting later reads.
			get { return new string[] { "Album", "Artist" }; }
		}

		ISource IDataProvider.Source {
			get { return Source; }
		}

		public IItemCollection SelectItems (Query query)
		{
			IItemCollection results = this.GetMusicAlbums (m_repository, query);

			return results;
		}

		#endregion

		private IMusicAlbumCollection GetMusicAlbums (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			IMusicAlbumCollection results = null;

			results = repository.SelectMusicAlbums (query.Filter, query.Sort);

			return results;
		}
	}
}
