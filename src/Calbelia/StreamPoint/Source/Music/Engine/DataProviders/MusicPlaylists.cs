/*
 * Serves playlist listings to the generic data-provider layer while hiding the playlist named
 * DJList. GetMusicPlaylists fetches the matching playlists unsorted and copies every one except
 * DJList into a new collection. It then sorts that collection by the query's sort before
 * SelectItems returns it.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
	public class MusicPlaylists : MusicDataProvider, IDataProvider
	{
		public const string Name = "DataProviders.MusicPlaylists";
		[NonSerialized]
		private static Log Log = new Log();

		public MusicPlaylists (IMusicRepository musicRepository, ISource source)
			: base (musicRepository, source)
		{
		}

		#region IDataProvider Members
		public string[] PropertyNames {
			get { return new string[] { "Key", "Name", "Source", "Tracks" }; }
		}

		ISource IDataProvider.Source {
			get { return Source; }
		}

		public IItemCollection SelectItems (Query query)
		{
			IItemCollection results = this.GetMusicPlaylists (m_repository, query);

			return results;
		}
		#endregion

		private IMusicPlaylistCollection GetMusicPlaylists (IMusicRepository repository, Query query)
		{
			Require.IsNotNull (repository);
			Require.IsNotNull (query);

			Log.Verbose ("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

			IMusicPlaylistCollection results = new MusicPlaylistCollection ();
			IMusicPlaylistCollection playlists = repository.SelectMusicPlaylists (query.Filter, string.Empty);

			foreach (IMusicPlaylist playlist in playlists) {
				// The comparison is exact and case-sensitive, so only a playlist named exactly
				// "DJList" is left out.
				if (((IMusicItem)playlist).Name != "DJList") {
					results.Add (playlist);
				}
			}

			// Sorting happens after filtering, which is why the repository call above passes an
			// empty sort.
			results.Sort (query.Sort);

			return results;
		}
	}
}
