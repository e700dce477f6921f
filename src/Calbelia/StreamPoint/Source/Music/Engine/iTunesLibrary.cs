/*
 * Serves iTunes tracks, playlists and radios by delegating directly to the parent's iTunes object.
 * It decides whether a new aggregation is needed by comparing the iTunes database file with a
 * snapshot copy kept in the user's music folder. After each aggregation, the snapshot is refreshed
 * in Enum mode or deleted in Import mode. The database is watched only in Enum mode, and every
 * cancel setting is also passed to iTunes.
 */
using System;
using System.Collections;
using System.IO;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.IO;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.iTunes;
using Calbelia.StreamPoint.Source.Music.Core;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class iTunesLibrary : MusicLibraryBase, IMusicLibrary, ICancelable
	{
		[NonSerialized] private static Log Log = new Log();
		private const char PlaylistNameFilterSeparator = ';';
		private const string PreviousDatabaseFileName = @"iTunes\Previous iTunes Music Library.xml";

		// Track cache ( folderPath, track )
		private Hashtable m_trackCache;
		#region Lifetime

		public iTunesLibrary(iTunesApplication parent, ILibraryConfiguration configuration, IMusic music)
			: base(parent, configuration, MusicApplicationIds.iTunes, music)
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
		#endregion

		public override bool CancelRequested
		{
			set
			{
				base.CancelRequested = value;
				// The call also goes to iTunes, whose enumeration produces Tracks, Playlists and
				// Radios; it is sent for any value set, including false.
				iTunes.CancelLibraryEnumeration();
			}
		}

		protected override void AggregationModeHasChanged(AggregationMode oldMode, AggregationMode newMode)
		{
			base.AggregationModeHasChanged(oldMode, newMode);
			EndWatchingLibraryDatabase();
			if (newMode == AggregationMode.Enum) StartWatchingLibraryDatabase();
		}

		protected override bool AggregationNeeded
		{
			get
			{
				if (base.AggregationNeeded) return true;
				FileInfo databaseFile = new FileInfo(Applications.iTunes.iTunes.DatabaseFilePath);
				// A database newer than the last aggregation is needed but not enough: its whole
				// content must also differ from the snapshot, so rewriting identical text does not
				// trigger aggregation.
				bool lastAggregationOutOfItunes = databaseFile.LastWriteTime > LastAggregatedOn;
				if (!lastAggregationOutOfItunes) return false;
				lastAggregationOutOfItunes = DatabaseContentChanged();
				if (!lastAggregationOutOfItunes) return false;
				return lastAggregationOutOfItunes;
			}
		}

		protected override void AggregationFinished()
		{
		    try
			{
                if (AggregationMode == AggregationMode.Import)
                {
                    // Import mode discards the snapshot, so the next check finds none and treats
                    // any newer database as changed.
                    if (File.Exists(PreviousDatabaseFilePath)) FileServices.EnableDeletion(PreviousDatabaseFilePath);
                    File.Delete(PreviousDatabaseFilePath);
                    base.AggregationFinished();
                    return;
                }
                if (File.Exists(PreviousDatabaseFilePath)) FileServices.EnableDeletion(PreviousDatabaseFilePath);
                // Otherwise the current database overwrites the snapshot, so the next check
                // compares against what was just aggregated.
                File.Copy(Applications.iTunes.iTunes.DatabaseFilePath, PreviousDatabaseFilePath, true);
                base.AggregationFinished();
			} 
			catch (IOException e)
			{
				// On an IOException the failure is only logged, and base.AggregationFinished is
				// not reached.
				Log.Warning("Could not copy iTunes DatabaseFile {0} as {1}, reason {2}", Applications.iTunes.iTunes.DatabaseFilePath, PreviousDatabaseFilePath, e.Message);
			}
		}

		#region Queries

        public override IMusicTrackCollection Tracks
        {
            get { return iTunes.Tracks; }
        }

        public override IMusicPlaylistCollection Playlists
        {
            get { return iTunes.Playlists; }
        }

        public override IRadioCollection Radios
        {
            get { return iTunes.Radios; }
        }
		#endregion

		private void Initialize()
		{
			InitializeLibraryDatabaseWatcher(Applications.iTunes.iTunes.DatabaseFilePath);
			m_trackCache = new Hashtable();
		}
		#region Dependants

		private iTunesApplication Parent
		{
			get { return base.Parent as iTunesApplication; }
		}

		private IiTunes iTunes
		{
			get { return Parent.iTunes; }
		}
		#endregion

		private bool DatabaseContentChanged()
		{
			// With no snapshot present, the content counts as changed.
			if (!File.Exists(PreviousDatabaseFilePath)) return true;
			string previousDatabaseContent = ReadToEnd(PreviousDatabaseFilePath);
			string currentDatabaseContent = ReadToEnd(Applications.iTunes.iTunes.DatabaseFilePath);
			// Both files are read completely into memory and compared as whole strings.
			return previousDatabaseContent != currentDatabaseContent;
		}

		private string ReadToEnd(string filePath)
		{
			StreamReader sr = File.OpenText(filePath);
			string result = sr.ReadToEnd();
			sr.Close();
			return result;
		}

		private string PreviousDatabaseFilePath
		{
			// The snapshot path is the music folder after ForceDirectory, followed by the relative
			// name under "iTunes".
			get { return PathServices.ForceDirectory(FileUtils.GetMusicFolderPath()) + PreviousDatabaseFileName; }
		}
	}
}
