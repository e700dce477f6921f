/*
 * Presents the Musicmatch database as tracks, playlists and an empty radio list. It reads them
 * through the parent application's jukebox object and maps each entry to the program's own track
 * and playlist types. Entries with web paths, missing files, or formats other than MP3, WAV and
 * WMA are dropped. A failing entry is logged and skipped without stopping the enumeration.
 * Converted tracks are cached by file path, so playlists reuse instances built by Tracks until the
 * cache is cleared. The need for a new aggregation is judged from the modification times of the
 * database file and the playlist folder, and the database is watched only in Enum mode.
 */
using System;
using System.Collections;
using System.IO;
using DirectorLib;
using Calbelia.Configuration;
using Calbelia.Configuration.Registry;
using Calbelia.Core;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.IO;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Calbelia.StreamPoint.Source.Music.Core;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class MusicMatchLibrary : MusicLibraryBase, IMusicLibrary, ICancelable
	{
		[NonSerialized] private static Log Log = new Log();
		private const string OnDemandTrackPrefix = "mmtod"; // Not yet supported
		// Track cache ( track.FilePath, track )
		private Hashtable m_trackCache;

		public MusicMatchLibrary(IMusicApplication parent, ILibraryConfiguration configuration, IMusic music) : base(parent, configuration, MusicApplicationIds.MusicMatch, music)
		{
			Initialize();
		}

		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));
			try
			{
				if (disposing)
				{
					// Watching stops before the watcher itself is disposed and cleared; the base
					// disposal runs in the finally block whatever happens here.
					EndWatchingLibraryDatabase();
					if (m_fileSystemWatcher != null)
					{
						m_fileSystemWatcher.Dispose();
						m_fileSystemWatcher = null;
					}
				}
			} 
			finally
			{
				base.Dispose(disposing);
			}
		}

		protected override void AggregationModeHasChanged(AggregationMode oldMode, AggregationMode newMode)
		{
			base.AggregationModeHasChanged(oldMode, newMode);
			// Watching is always ended first and restarted only when the new mode is Enum, so the
			// other modes leave the database unwatched.
			EndWatchingLibraryDatabase();
			if (newMode == AggregationMode.Enum) StartWatchingLibraryDatabase();
		}

		protected override bool AggregationNeeded
		{
			get
			{
				if (base.AggregationNeeded) return true;
				
				// Both checks use >=, so a file written at exactly the last aggregation time still
				// counts as changed.
				return DatabaseHasChanged || PlaylistsHaveChanged;
			}
		}
		

		private bool DatabaseHasChanged
		{
			get
			{
				FileInfo databaseFile = new FileInfo(DatabaseFilePath);
				return databaseFile.LastWriteTime >= LastAggregatedOn;
			}
		}

		private bool PlaylistsHaveChanged
		{
			get
			{
				string playlistFolderPath = PlaylistFolderPath;
				// An unset or nonexistent playlist folder, which is always the case for version
				// 10, reports no change.
				if ((playlistFolderPath == null)|| (playlistFolderPath.Length == 0)|| (Directory.Exists(playlistFolderPath) == false)) return false;
				DirectoryInfo playlistDirectory = new DirectoryInfo(playlistFolderPath);
				return playlistDirectory.LastWriteTime >= LastAggregatedOn;
			}
		}

		#region Queries

        public override IMusicTrackCollection Tracks
        {
            get
            {
                // The cache is cleared on each full track enumeration, so every track here is
                // rebuilt from the current database instead of reused from an earlier pass.
                m_trackCache.Clear();
                ITracks mmTracks = MusicMatch.Tracks;
                IMusicTrackCollection tracks = new MusicTrackCollection();
                for (int index = 0; index < mmTracks.Count; index++)
                {
                    CheckCancellation();
                    ITrack mmTrack = mmTracks.get_Track(index);
                    try
                    {
                        IMusicTrack musicTrack = ConvertTrack(mmTracks.get_Track(index));
                        // Entries that cannot be converted come back null and are skipped, as are
                        // tracks the collection already contains, so each track appears once.
                        if (musicTrack == null || tracks.Contains(musicTrack)) continue;
                        tracks.Add(musicTrack);
                    }
                    catch (Exception e)
                    {
                        // A failing track is logged, and the loop goes on with the next index.
                        Log.Warning("Failed to process MusicMatch track {0}, reason {1}", mmTrack.FilePath, e.Message);
                    }
                }
                return tracks;
            }
        }

        private IMusicTrackCollection GetTracks(IPlaylist mmPlaylist)
        {
            IMusicTrackCollection tracks = new MusicTrackCollection();
            // Unlike Tracks, duplicates are kept here, so a playlist that lists the same file
            // twice keeps both entries in order; cancellation is checked before each entry.
            for (int index = 0; index < mmPlaylist.Count; index++)
            {
                CheckCancellation();
                CTrack mmTrack = mmPlaylist.get_Track(index);
                try
                {
                    IMusicTrack musicTrack = ConvertTrack(mmTrack);
                    if (musicTrack == null) continue;
                    tracks.Add(musicTrack);
                }
                catch (Exception e)
                {
                    Log.Warning("Failed to process MusicMatch track {0}, reason {1}", mmTrack.FilePath, e.Message);
                }
            }
            return tracks;
        }

        public override IMusicPlaylistCollection Playlists
        {
            get
            {
                IMusicPlaylistCollection playlists = new MusicPlaylistCollection();
                IPlaylists mmPlaylists = MusicMatch.Playlists;
                for (int index = 0; index < mmPlaylists.Count; index++)
                {
                    CheckCancellation();
                    IPlaylist mmPlaylist = mmPlaylists.get_Playlist(index);
                    try
                    {
                        IMusicPlaylist playlist = ConvertPlaylist(mmPlaylist);
                        if (playlist == null) continue;
                        IMusicTrackCollection tracks = GetTracks(mmPlaylist);
                        // A playlist with no usable tracks, for example one whose files have all
                        // been deleted, is left out of the result.
                        if (tracks.Count == 0) continue;
                        playlist.Tracks.AddRange(tracks);
                        playlists.AddUnique(playlist);
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Failed to process MusicMatch playlist {0}, reason {1}", mmPlaylist.Name, e.Message);
                    }
                }
                return playlists;
            }
        }

        public override IRadioCollection Radios
        {
            get
            {
                // Radio stations are not read from Musicmatch; this collection is always empty.
                return new RadioCollection();
            }
        }
		#endregion


		private void Initialize()
		{
			// The watcher covers the database file, and the playlist folder is added with an M3U
			// filter when one is known; the track cache must exist before any query runs.
			InitializeLibraryDatabaseWatcher(DatabaseFilePath);
			if (PlaylistFolderPath != null) m_fileSystemWatcher.AddFolder(PlaylistFolderPath, new string[] { "M3U" });
			m_trackCache = new Hashtable();
		}
		#region Dependants

		private MusicMatchApplication Parent
		{
			// MusicMatchApplication passes itself as the parent, so this cast yields that
			// application.
			get{return base.Parent as MusicMatchApplication;}
		}

		private IMusicMatch MusicMatch
		{
			get{return Parent.MusicMatch;}
		}
		#endregion

		#region Data serving - internal

		/// <summary>
		/// Database location for version 10, under the per-user local data folder.
		/// </summary>
		private static readonly string MusicMatch10DatabaseFilePath = Calbelia.Core.Environment.LocalCurrentUserDataDirectory + @"Musicmatch\MIM\Database\Default.mdb";
		private static readonly string MusicMatch9DatabaseRegistryKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\MusicMatch\Musicmatch Jukebox\4.0\MMDB_DLL\Database file";
		private static readonly string MusicMatch9PlaylistRegistryKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\MusicMatch\Musicmatch Jukebox\4.0\MMDB_DLL\Playlist path";
		private static readonly string MusicMatchRegistryKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\MusicMatch\Musicmatch Jukebox\4.0\MainApp\AppPath";

		public static string DatabaseFilePath
		{
			get
			{
				string databaseFilePath = null;
				Version version = Applications.MusicMatch.MusicMatch.Version;
				// For version 10, the fixed path is returned only if the file exists; otherwise
				// the version-9 branch does not apply either, so the result is null.
				if (version.Major == 10)
				{
					databaseFilePath = MusicMatch10DatabaseFilePath;
					if (File.Exists(databaseFilePath)) return databaseFilePath;
				}

				if (version.Major == 9)
				{
					IConfiguration registry = new RegistryManager();
					// For version 9, the registry value is returned as is, without checking that
					// the file exists.
					databaseFilePath = registry.GetString(MusicMatch9DatabaseRegistryKeyPath, null);
					return databaseFilePath;
				}
				// Any other major version yields null, which makes the application's Available
				// false.
				return null;
			}
		}

		private string PlaylistFolderPath
		{
			get
			{
				string playlistFolderPath = null;
				Version version = Parent.Version;
				IConfiguration registry = new RegistryManager();
				if (version.Major == 10)
				{
					// Version 10 has no playlist folder here, so playlist changes are never
					// detected for it.
					return null;
				}

				if (version.Major == 9)
				{
					playlistFolderPath = registry.GetString(MusicMatch9PlaylistRegistryKeyPath, null);
					// Directory.Exists returns false for null, so a missing registry value also
					// ends in null.
					if (Directory.Exists(playlistFolderPath)) return playlistFolderPath;
				}
				return null;
			}
		}

		private static string MusicMatchInstallationPath
		{
			get 
			{
				IConfiguration registry = new RegistryManager();
				return PathServices.ForceDirectory(registry.GetString(MusicMatchRegistryKeyPath, null));
			}
		}
        

		#endregion

		#region Event handling + inscription

		private void OnPlaylistsChanged(mmUpdateType mmutUpdateType, object target)
		{
			Log.MethodEntry();
			// Both handlers ignore the update type and the target; any change simply marks the
			// library as changed.
			RecordLibraryChanged();
		}

		private void OnTracksChanged(mmUpdateType mmutUpdateType, object target)
		{
			Log.MethodEntry();
			RecordLibraryChanged();
		}
		#endregion

		#region Mapping

		private IMusicTrack ConvertTrack(ITrack mmTrack)
		{
			// Returns null, meaning skip, for a missing entry, a null path, an HTTP path, a file
			// absent on disk or an unsupported type, checked in that order.
			if (mmTrack == null) return null;
			Log.Verbose(mmTrack.FilePath);
			if (mmTrack.FilePath == null) return null;
			if (mmTrack.FilePath.StartsWith(HttpPrefix)) return null;
			if (File.Exists(mmTrack.FilePath) == false) return null;
			string fileType = ParseFileType(mmTrack.FilePath);
			if (fileType == "NotSupported") return null;
			// The lookup is by file path, so a second entry for the same file returns the cached
			// instance, with metadata from the first entry seen.
			IMusicTrack musicTrack = m_trackCache[mmTrack.FilePath] as IMusicTrack;
			if (musicTrack == null)
			{
				// A track number of "3/12" parses to 3 and is stored as "003"; the owner id is
				// this library's Id.
				musicTrack = MusicTrack.Create(mmTrack.Name, mmTrack.Album, mmTrack.Artist, mmTrack.Genre, ConvertToSeconds(mmTrack.SongLength, mmTrack.Bitrate), mmTrack.FilePath, fileType, mmTrack.Bitrate, ParseTrackNumber(mmTrack.TrackNumber).ToString("000"), Id.ToString(), null);
				m_trackCache[mmTrack.FilePath] = musicTrack;
			}
			return musicTrack;
		}

		private int ConvertToSeconds(int songLengthInKiloBits, int bitRateInBitPerSecond)
		{
			// Example: 4000 and 128 give 4000*8/128 = 250. Math.Abs makes a negative bitrate give
			// the same result as its positive value. A negative result, from a negative length, is
			// recomputed by dividing first with the signed bitrate: -4000 and 128 give
			// (-4000/128)*8 = -31*8 = -248.
			int songLengthinSecond = (songLengthInKiloBits*8)/Math.Abs(bitRateInBitPerSecond);
			songLengthinSecond = (songLengthinSecond < 0) ? ((songLengthInKiloBits/bitRateInBitPerSecond)*8) : songLengthinSecond;
			return songLengthinSecond;
		}

		private string ParseFileType(string filePath)
		{
			// The on-demand prefix is rejected before any extension parsing. For "Song.mp3", the
			// extension ".mp3" loses its dot and becomes "MP3".
			if (filePath.StartsWith(OnDemandTrackPrefix)) return "NotSupported";
			string extension = new FileInfo(filePath).Extension.Substring(1).ToUpper();
			if (extension.ToUpper() == "MP3") return "MP3";
			if (extension.ToUpper() == "WAV") return "WAV";
			if (extension.ToUpper() == "WMA") return "WMA";
			return "NotSupported";
		}

		private int ParseTrackNumber(string trackNumber)
		{
			int defautValue = 1;
			// Only the part before a '/' is parsed, so "7/10" gives 7; null, empty or non-numeric
			// input falls back to 1.
			if (trackNumber == null) return defautValue;
			int slashPosition = trackNumber.IndexOf('/');
			string number = (slashPosition == -1) ? trackNumber : trackNumber.Substring(0, slashPosition);
			if (number == null || number.Length == 0) return defautValue;
			try
			{
				// If the conversion throws, defautValue keeps its default of 1.
				defautValue = Convert.ToInt32(number);
			} 
			catch
			{
			}
			return defautValue;
		}

        private IMusicPlaylist ConvertPlaylist(IPlaylist mmPlaylist)
        {
            Log.Verbose(mmPlaylist.Name);
            // The playlist is created in the shared repository, named from the Musicmatch name
            // with any extension removed, owned by this library's Id, and given an empty last
            // argument.
            return MusicPlaylist.Create(Music.Repository, ParsePlaylistName(mmPlaylist.Name), Id.ToString(), string.Empty);
        }
		
		
		private string ParsePlaylistName(string playlistFilePath)
		{
			string playlistName = playlistFilePath;
			try
			{
				// "Party.m3u" becomes "Party", and a name without an extension is kept; if Path
				// throws, the original string is returned.
				if (Path.GetExtension(playlistFilePath).Length != 0) playlistName = Path.GetFileNameWithoutExtension(playlistFilePath);
			} 
			catch
			{
			}
			return playlistName;
		}
		#endregion
	}
}
