/*
 * Base for the music data providers, holding the repository they query, plus static fetch helpers
 * that commands call without an instance. Each helper checks its arguments, logs the query's
 * filter and sort, and asks the repository for tracks, playlist tracks or radios.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
	public abstract class MusicDataProvider : DataProviderBase
	{
		[NonSerialized]
		private static Log Log = new Log();
		/// <summary>
		/// Repository handed in at construction; the derived providers' SelectItems methods read
		/// it.
		/// </summary>
		protected IMusicRepository m_repository;

		public MusicDataProvider (IMusicRepository musicRepository, ISource source)
			: base (source)
		{
			m_repository = musicRepository;
		}

		public static IMusicTrackCollection GetMusicTracks (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);
			Require.IsNotNull (query);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			IMusicTrackCollection results = null;

			results = repository.SelectMusicTracks (query.Filter, query.Sort);

			return results;
		}

		public static IMusicTrackCollection GetMusicTracksInPlaylists (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);
			Require.IsNotNull (query);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			// Starts from an empty collection, so no matching playlists yields an empty result
			// rather than null.
			IMusicTrackCollection results = new MusicTrackCollection ();
			// Playlists are fetched unsorted because the merged track list is sorted by query.Sort
			// afterwards.
			IMusicPlaylistCollection playlists = repository.SelectMusicPlaylists (query.Filter, string.Empty);

			foreach (IMusicPlaylist playlist in playlists) {
				results.AddRange (playlist.Tracks);
			}

			results.Sort (query.Sort);

			return results;
		}

		public static IRadioCollection GetRadios (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);
			Require.IsNotNull (query);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			IRadioCollection results = null;

			results = repository.SelectRadios (query.Filter, query.Sort);

			return results;
		}
	}
}
