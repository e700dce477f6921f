/*
 * Contract for scanning repository folders into tracks and playlists, with cancellation and
 * disposal. It also lets callers save the file index and compare a fresh listing against a saved
 * index.
 */
using System;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IFileSystemSerializer : IDisposable, ICancelable
	{
		#region Members

		void SaveIndex(string path);

		string[] RepositoryPaths
		{
			get;
			set;
		}

		string[] FileTypes
		{
			set;
		}

		bool OneRepositoryHasChangedAfter(DateTime date, string indexPath, bool includeSubfolders, bool playlistsAggregationEnabled);
		IMusicTrackCollection GetMusicTracks(DateTime startDate, bool includeSubfolders);
		IMusicPlaylistCollection GetMusicPlaylists(DateTime startDate, bool includeSubfolders);
		#endregion
	}
}
