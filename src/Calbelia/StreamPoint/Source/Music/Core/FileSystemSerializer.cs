/*
 * Scans the configured repository folders for audio files and M3U playlists, and turns matching
 * files into tagged tracks and playlists through the tag helper and the M3U serializer.
 * GetMusicTracks and GetMusicPlaylists both run Load. Load clears the shared track, playlist and
 * index collections, then walks each existing folder, and can also walk its subfolders. Each file
 * kept adds one line of lowercased path and write time to the document index, which SaveIndex
 * writes out. OneRepositoryHasChangedAfter rebuilds that index from a plain file listing and
 * compares it with a saved index file. While RepositoryPaths is left empty, scans find nothing.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public class FileSystemSerializer : Disposable, IFileSystemSerializer
	{
		[NonSerialized] private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Hidden so that callers outside the class must supply an application id, which also gets
		/// the collections built.
		/// </summary>
		private FileSystemSerializer()
		{
		}

		public FileSystemSerializer(string applicationId)
		{
			// An empty application id fails the contract check before any field is set.
			Require.IsNotEmpty(applicationId);

			m_documentIndex = new StringCollection();
			m_tracks = new MusicTrackCollection();
			m_playlists = new MusicPlaylistCollection();
			m_applicationId = applicationId;
			m_repositoryPaths = new string[0];
			m_fileTypes = new ArrayList();
			m_retry = new Retry();
			m_musicTagHelper = new MusicTagHelper();
			// Playlist tracks are tagged by the same helper instance as plain tracks.
			m_m3uSerializer = new M3USerializer(m_musicTagHelper,applicationId);
		}

		#region Disposing

		protected override void Dispose(bool disposing)
		{
			Log.Info("{0}.Dispose({1})", GetType().FullName, disposing);

			if(disposing)
			{
				// This also disposes the helper held by m_m3uSerializer, because both share one
				// instance.
				this.m_musicTagHelper.Dispose();
			}
		}
		#endregion

		#region Repository

		public string[] RepositoryPaths
		{
			get { return m_repositoryPaths; }
			set { m_repositoryPaths = value;}
		}

		public string[] FileTypes
		{
			// Each assignment replaces the earlier list, and entries are upper-cased so they match
			// GetFileType's output. For example, "mp3" is stored as "MP3", which is why entries
			// should be given without a leading dot.
			set 
			{ 
				m_fileTypes = new ArrayList();
				foreach(string fileType in value)
				{
					m_fileTypes.Add(fileType.ToUpper());
				}
			}
		}

		/// <summary>
		/// Returns true when no sync date is recorded, when the index file is missing, or when a
		/// fresh listing differs in text from the stored one. The date does not filter the listing,
		/// so any added, removed or rewritten file counts as a change. As a side effect, the
		/// document index is replaced by the fresh listing.
		/// </summary>
		public bool OneRepositoryHasChangedAfter(DateTime date, string indexPath, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			// If lastSynch is not set, we force an update
			if(date == DateTime.MinValue)
			{
				return true;
			}
		
			// If the repository doesn't exist, we return true
			if(!File.Exists(indexPath))
			{
				return true;
			}

			// Index the repository
			WalkIndex(m_repositoryPaths, includeSubfolders, playlistsAggregationEnabled);
			
			// Save in a temporary file
			SaveIndex(indexPath + ".tmp");

			// Read the temporary content
			StreamReader tempFile = File.OpenText(indexPath + ".tmp");
			// The fresh listing goes through SaveIndex and is read back, so both sides use the
			// same text format before they are compared.
			string newContent = tempFile.ReadToEnd();
			tempFile.Close();
			// The temporary file is removed before the stored index is read, so only indexPath
			// itself is left on disk.
			File.Delete(indexPath + ".tmp");

			// Read the stored content
			StreamReader file = File.OpenText(indexPath);
			string currentContent = file.ReadToEnd();
			file.Close();

			// Compare
			return !currentContent.Equals(newContent);
		}

		/// <summary>
		/// Writes one line per indexed file in walk order; File.CreateText overwrites an existing
		/// file.
		/// </summary>
		public void SaveIndex(string path)
		{
			StreamWriter file = File.CreateText(path);
			foreach (string document in m_documentIndex)
			{
				file.WriteLine(document);
			}

			file.Close();
		}

		#endregion

		#region IRepository Members

		private const string CONST_M3U = "M3U";
		private string m_applicationId;
		private Retry m_retry;
		/// <summary>
		/// Each line holds a lowercased full path, ';' and a write time. Load or WalkIndex fills
		/// it, and SaveIndex writes it.
		/// </summary>
		private StringCollection m_documentIndex;  // index
		private MusicTagHelper m_musicTagHelper;
		private IM3USerializer m_m3uSerializer;
		/// <summary>
		/// Set through CancelRequested; CheckCancellation reads it once for each file during a Load
		/// walk.
		/// </summary>
		private bool m_cancelRequested;
		private string[] m_repositoryPaths;
		private ArrayList m_fileTypes;  // i.e. mp3, m3u
		private IMusicTrackCollection m_tracks;
		private IMusicPlaylistCollection m_playlists;

		/// <summary>
		/// Runs Load with playlist aggregation off. The returned object is the shared field, so the
		/// next Load clears it.
		/// </summary>
		public IMusicTrackCollection GetMusicTracks(DateTime startDate, bool includeSubfolders)
		{
			Log.StartTimer("GetMusicTracks","");

			Load(startDate, includeSubfolders,false);

			Log.ShowTimer("GetMusicTracks","");

			return m_tracks;
		}

		/// <summary>
		/// With aggregation on, Load also refills the track collection, but only the playlists are
		/// returned.
		/// </summary>
		public IMusicPlaylistCollection GetMusicPlaylists(DateTime startDate, bool includeSubfolders)
		{
			Load(startDate, includeSubfolders,true);

			return m_playlists;
		}
		#endregion

		#region ICancelable Members

		public virtual bool CancelRequested
		{
			set { m_cancelRequested = value;}
		}

		/// <summary>
		/// SafeWalk does not catch OperationCanceledException, so this exception ends the whole
		/// Load and leaves the collections partly filled.
		/// </summary>
		protected void CheckCancellation()
		{
			if (!m_cancelRequested)
				return;

			Log.Info("CheckCancellation {0}", m_cancelRequested);
			throw new OperationCanceledException("FileSystemSerializer");
		}
		#endregion

		#region Private
		
		private void Load(DateTime startDate, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			// A cancel requested before this call is discarded, so cancellation takes effect only
			// during a walk.
			m_cancelRequested = false;

			m_documentIndex.Clear();
			m_tracks.Clear();
			m_playlists.Clear();

			foreach (string folderPath in m_repositoryPaths)
			{
				// If the repository doesn't exist do nothing
				if (Directory.Exists(folderPath))
				{
					SafeWalk(new DirectoryInfo(folderPath), startDate, includeSubfolders, playlistsAggregationEnabled);
				}
			}
		}

		/// <summary>
		/// Only access-denied errors are swallowed here, so one unreadable folder is skipped while
		/// its sibling folders are still walked.
		/// </summary>
		private void SafeWalk(DirectoryInfo directoryInfo, DateTime startDate, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			try
			{
				Walk(directoryInfo, startDate, includeSubfolders, playlistsAggregationEnabled);
			}
			catch (UnauthorizedAccessException)
			{
				Log.Warning("Unauthorized access to {0}", directoryInfo.FullName);
			}
		}

		private void Walk(DirectoryInfo directoryInfo, DateTime startDate, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			// Don't Index Items Older Than Start Date
			bool folderIsOlder = directoryInfo.LastWriteTime < startDate;

			// Index Files
			foreach (System.IO.FileInfo files in directoryInfo.GetFiles())
			{
				CheckCancellation();

				// A file is skipped only if both it and its folder were last written before
				// startDate. With startDate = DateTime.MinValue nothing is skipped, because no
				// time is earlier.
				if (folderIsOlder && files.LastWriteTime < startDate)
				{
					continue;
				}

				string fileType = GetFileType(files.Extension);
				// With aggregation off, an M3U file falls through to the file-type check and
				// becomes a track only if "M3U" is in FileTypes.
				if (fileType == CONST_M3U && playlistsAggregationEnabled)
				{
					ProcessPlayList(files);
				}
				else if (m_fileTypes.Contains(fileType))
				{
					ProcessTrack(files);
				}
			}

			// Index Subdirectories
			if (!includeSubfolders)
			{
				return;
			}

			foreach(DirectoryInfo directories in directoryInfo.GetDirectories())
			{
				// Recursion goes through SafeWalk, so an access error in a subfolder stays local
				// to that subfolder.
				SafeWalk(directories, startDate, includeSubfolders, playlistsAggregationEnabled);
			}
		}

		private void ProcessTrack(System.IO.FileInfo fileInfo)
		{	
			Log.Verbose(fileInfo.FullName);

			try
			{
				// Any failure while creating or tagging the track is logged, and the file is
				// skipped without an index line.
				IMusicTrack track = MusicTrack.Create(fileInfo, m_applicationId); 
				m_musicTagHelper.Fill(track);

				// Already done ?
				if (m_tracks.Contains(track))
				{
					// A track the collection already contains is dropped and gets no index line.
					return;
				}
			
				m_tracks.Add(track);
				// LastWriteTime is appended in its default string form.
				m_documentIndex.Add(fileInfo.FullName.ToLower() + ";"  + fileInfo.LastWriteTime);
			}
			catch (Exception)
			{
				Log.Warning("Could not process track {0}", fileInfo.FullName);
			}		 
		}

		private void ProcessPlayList(System.IO.FileInfo fileInfo)
		{	
			Log.Verbose(fileInfo.FullName);

			try
			{
				IMusicPlaylist playlist = m_m3uSerializer.Load(fileInfo.FullName);  

				if (playlist == null)
				{
					// A null playlist, or one in which no listed file exists, is neither kept nor
					// indexed.
					return; 
				}
			
				if (playlist.Tracks.Count == 0)
				{
					return;
				}
			
				m_playlists.AddUnique(playlist);
			
				m_documentIndex.Add(fileInfo.FullName.ToLower() + ";"  + fileInfo.LastWriteTime);			
			}
			catch (Exception)
			{
				Log.Warning("Could not process playlist {0}", fileInfo.FullName);
			}
		}

		protected string GetFileType(string fileExtension)
		{
			if (fileExtension.Length == 0)
			{
				// A file without an extension gets an empty type, which matches no configured
				// type.
				return string.Empty;
			}

			// Drops the leading dot, so ".mp3" gives "MP3".
			return fileExtension.Substring(1).ToUpper();
		}

		private void SafeWalkIndex(DirectoryInfo directoryInfo, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			try
			{
				WalkIndex(directoryInfo, includeSubfolders, playlistsAggregationEnabled);
			}
			catch (UnauthorizedAccessException)
			{
				Log.Warning("Unauthorized access to {0}", directoryInfo.FullName);
			}
		}

		/// <summary>
		/// Builds the index from file names and write times only: tags are not read and no start
		/// date is applied.
		/// </summary>
		private void WalkIndex(string[] repositories, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			m_documentIndex.Clear();

			foreach(string folder in repositories)
			{
				SafeWalkIndex(new DirectoryInfo(folder), includeSubfolders, playlistsAggregationEnabled);
			}
		}
		
		private void WalkIndex(DirectoryInfo directoryInfo, bool includeSubfolders, bool playlistsAggregationEnabled)
		{
			// If the folder, doesn't exist, we continue
			if(!directoryInfo.Exists)
			{
				return;
			}

			// Index Files
			foreach (System.IO.FileInfo files in directoryInfo.GetFiles())
			{
				string fileType = GetFileType(files.Extension);

				// M3U files are listed only when aggregation is on; any other file is listed only
				// when its type is configured.
				if(fileType == CONST_M3U)
				{
					if(playlistsAggregationEnabled == false)
					{
						continue;
					}
				}
				else
				{					
					if (!m_fileTypes.Contains(fileType))
					{
						continue;
					}
				}
			
				m_documentIndex.Add(files.FullName.ToLower() + ";"  + files.LastWriteTime);
			}

			// Index Subdirectories
			if (!includeSubfolders)
			{
				return;
			}

			foreach(DirectoryInfo directories in directoryInfo.GetDirectories())
			{
				SafeWalkIndex(directories, includeSubfolders, playlistsAggregationEnabled);
			}
		}


		#endregion

	}
}
