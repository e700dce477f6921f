/*
 * Playlist as a music item: it holds a track collection, can be cleared, and can merge another
 * playlist.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IMusicPlaylist : IMusicItem
	{
		#region Members

		void Clear();
		IMusicTrackCollection Tracks
		{
			get;
		}

		void Merge(IMusicPlaylist playlist);

		#endregion
	}
}
