/*
 * Keeps the shared music repository in step with one library source. Aggregate checks whether work
 * is needed. For mode Never it strips this library's items from full copies of the repository's
 * tracks, radios and playlists. For any other mode it merges the source's current items into those
 * copies and drops items that this source no longer has. UpdateRepository then clears the
 * repository and writes the copies back. Watcher events restart a timer, and its tick posts an
 * aggregation request for this Id. Setting LastAggregatedOn to DateTime.MinValue forces the next
 * run. FileSystemLibrary supplies items from folders through its serializer, watches those folders
 * only in Automatic mode, and saves or deletes an index file when a run ends.
 */
using System;
using System.Collections;
using System.IO;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Timers;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Represents the root of a library.
	/// </summary>
	public abstract class MusicLibraryBase : MusicApplicationPartBase
	{
        /// <summary>
        /// One static logger is shared by every instance; FileSystemLibrary declares its own static
        /// Log, which hides this one inside that class.
        /// </summary>
        [NonSerialized] private static Log Log = new Log();
        #region Constants /////////////////////////////////////////////////
        protected const string HttpPrefix = "http://";
        #endregion ////////////////////////////////////////////////////////
        #region Variables /////////////////////////////////////////////////
        /// <summary>
        /// Holds the modes, the per-kind enable flags, the order and the hysteresis; the property
        /// setters below write straight into it.
        /// </summary>
        ILibraryConfiguration m_configuration;
        /// <summary>
        /// True only while Aggregate is running; the finally block there resets it even when a run
        /// throws.
        /// </summary>
        bool m_aggregating;
        /// <summary>
        /// Debounces change notifications; it is set to null by ReleaseTimer during disposal.
        /// </summary>
        ITimer m_timer;
        /// <summary>
        /// Created by InitializeLibraryDatabaseWatcher here, or by the FileSystemLibrary
        /// constructor; Start and EndWatchingLibraryDatabase need it to be set first.
        /// </summary>
        protected IWatcher m_fileSystemWatcher;
        /// <summary>
        /// Working copies of the whole repository; the Aggregate methods replace them with fresh
        /// selections, and CancelRequested flags them.
        /// </summary>
        IMusicTrackCollection m_allTracks;
        IMusicPlaylistCollection m_allPlaylists;
        IRadioCollection m_allRadios;
        #endregion ////////////////////////////////////////////////////////
        #region Construction
        /// <summary>
        /// Delegates with the General id and a null music object.
        /// </summary>
        protected MusicLibraryBase(IMusicApplication parent, ILibraryConfiguration configuration)
            : this(parent, configuration, MusicApplicationIds.General, null)
		{
		}
		/// <summary>
		/// The collections and the timer are built here, so the CancelRequested setter and
		/// RecordLibraryChanged can use them at once.
		/// </summary>
		public MusicLibraryBase(IMusicApplication parent, ILibraryConfiguration configuration, MusicApplicationIds id, IMusic music)
			: base(parent, id, music)
		{
			m_configuration = configuration;
			m_cancelRequested = false;
            m_aggregating = false;
            m_allTracks = new MusicTrackCollection();
            m_allPlaylists = new MusicPlaylistCollection();
            m_allRadios = new RadioCollection();
            m_timer = new Timer();
            m_timer.Tick += new TimeEventHandler(OnTimerTick);
		}
		/// <summary>
		/// Only the timer is released here; base.Dispose runs in the finally block even if
		/// ReleaseTimer throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            Log.Info(String.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));

            try
            {
                if (disposing)
                {
                    // Destroy the timer.
                    ReleaseTimer();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
		#endregion
		#region IMusicLibrary
		/// <summary>
		/// Items the source currently holds; AggregateTracks merges whatever this returns into the
		/// repository copy.
		/// </summary>
		public abstract IMusicTrackCollection Tracks
		{
			get;
		}
		public abstract IMusicPlaylistCollection Playlists
		{
			get;
		}
		public abstract IRadioCollection Radios
		{
			get;
		}
		/// <summary>
		/// Read straight from configuration; nothing in this class orders libraries by it.
		/// </summary>
		public int AggregationOrder
		{
			get { return m_configuration.AggregationOrder; }
        }
        /// <summary>
        /// Returns at once when AggregationNeeded is false. Otherwise, mode Never removes this
        /// library's items, and any other mode merges them. For example, a library in Manual mode
        /// whose LastAggregatedOn is MinValue goes through AggregateLibrary.
        /// </summary>
        public void Aggregate()
        {
            if (!AggregationNeeded) return;

            m_aggregating = true;

            try
            {
                AggregationMode mode = AggregationMode;

                if (mode == AggregationMode.Never)
                {
                    // Never -> Remove library from repository.
                    RemoveLibrary();
                }
                else
                {
                    AggregateLibrary();
                }
            }
            finally
            {
                m_aggregating = false;
            }
        }
        public virtual bool Aggregating
        {
            get { return m_aggregating; }
        }
        /// <summary>
        /// Mode used for automatic aggregation.
        /// </summary>
        public AggregationMode AggregationMode
        {
            get
            {
                return m_configuration.AggregationMode;
            }
            set
            {
                AggregationMode former =
                    m_configuration.AggregationMode;

                if (value == former)
                {
                    return;
                }

                m_configuration.AggregationMode = value;

                // Runs only after the new value is stored, so overrides that read AggregationMode
                // see the new mode.
                AggregationModeHasChanged(former, value);
            }
        }
        /// <summary>
        /// Mode used for manual aggregation.
        /// </summary>
        public AggregationMode UserAggregationMode
        {
            // Parses the mode name that the repository stores for this Id, case-sensitively. An
            // unknown or empty name makes Enum.Parse throw ArgumentException, and a null name
            // throws ArgumentNullException, which derives from it, so either case yields Never.
            get
            {
                AggregationMode currentAggregationMode = AggregationMode.Never;

                try
                {
                    currentAggregationMode = (AggregationMode)Enum.Parse(
                        typeof(AggregationMode),
                        Music.Repository.GetAggregationMode(Id.ToString()), false);
                }
                catch (ArgumentException)
                {
                }

                return currentAggregationMode;
            }
            set
            {
                // Stores the enum name, which the getter parses back.
                Music.Repository.SetAggregationMode(Id.ToString(), value.ToString());
            }
        }

        /// <summary>
        /// Stored per library Id in the repository; MinValue marks a library that must be
        /// aggregated again.
        /// </summary>
        public DateTime LastAggregatedOn
        {
            get
            {
                return Music.Repository.GetAggregationDate(Id.ToString());
            }
            set
            {
                Music.Repository.SetAggregationDate(Id.ToString(), value);
            }
        }
		/// <summary>
		/// Besides the base flag, sets the cancel flag on the three working collections that merges
		/// and unmerges run against.
		/// </summary>
		public override bool CancelRequested
		{
			set
			{
				base.CancelRequested = value;
				m_allTracks.CancelRequested = true;
				m_allPlaylists.CancelRequested = true;
				m_allRadios.CancelRequested = true;
			}
		}
		/// <summary>
		/// A real change resets LastAggregatedOn so the next Aggregate runs. While the flag is off,
		/// AggregateTracks strips this library's tracks instead of merging them.
		/// </summary>
		public bool TracksAggregationEnabled
		{
			get { return m_configuration.TracksAggregationEnabled; }

			set
			{
				bool former = m_configuration.TracksAggregationEnabled;

                if (value == former)
                {
                    return;
                }

                m_configuration.TracksAggregationEnabled = value;

                // Force re-aggregation.
                LastAggregatedOn = DateTime.MinValue;
			}
		}
		/// <summary>
		/// Same pattern as TracksAggregationEnabled; when off, AggregatePlaylists removes this
		/// library's playlists.
		/// </summary>
		public bool PlaylistsAggregationEnabled
		{
			get { return m_configuration.PlaylistsAggregationEnabled; }

			set
			{
				bool former = m_configuration.PlaylistsAggregationEnabled;

				if (value == former) return;

				m_configuration.PlaylistsAggregationEnabled = value;

                // Force re-aggregation.
                LastAggregatedOn = DateTime.MinValue;
			}
		}
		/// <summary>
		/// Same pattern; when off, AggregateRadios removes this library's radios.
		/// </summary>
		public bool RadiosAggregationEnabled
		{
			get { return m_configuration.RadiosAggregationEnabled; }

			set
			{
				bool former = m_configuration.RadiosAggregationEnabled;

				if (value == former) return;

				m_configuration.RadiosAggregationEnabled = value;

                // Force re-aggregation.
                LastAggregatedOn = DateTime.MinValue;
			}
		}
		#endregion ////////////////////////////////////////////////////////

		#region Class methods
        /// <summary>
        /// Retrieve changes of the file system like added, deleted or edited files.
        /// </summary>
        protected void InitializeLibraryDatabaseWatcher(string databasePath)
        {
            // Created before the existence check, so m_fileSystemWatcher is set even when the
            // database file is missing and StartWatchingLibraryDatabase cannot meet a null field.
            m_fileSystemWatcher = new Watcher();

            if (!File.Exists(databasePath))
            {
                Log.Warning(String.Format("Could not find file {0}", databasePath));
                return;
            }

            // Only the single database file is watched; all four event kinds funnel into
            // RecordLibraryChanged.
            m_fileSystemWatcher.AddFile(databasePath);

            m_fileSystemWatcher.Changed += new FileSystemEventHandler(OnLibraryChanged);
            m_fileSystemWatcher.Created += new FileSystemEventHandler(OnLibraryChanged);
            m_fileSystemWatcher.Deleted += new FileSystemEventHandler(OnLibraryChanged);
            m_fileSystemWatcher.Renamed += new RenamedEventHandler(OnLibraryRenamed);

            // In other modes the handlers stay attached but events are not raised until
            // StartWatchingLibraryDatabase is called.
            if (AggregationMode == AggregationMode.Automatic)
            {
                // Start watching.
                StartWatchingLibraryDatabase();
            }
        }
        protected void StartWatchingLibraryDatabase()
        {
            m_fileSystemWatcher.EnableRaisingEvents = true;
        }
        protected void EndWatchingLibraryDatabase()
        {
            m_fileSystemWatcher.EnableRaisingEvents = false;
        }
        /// <summary>
        /// The event arguments are ignored; any change only restarts the debounce timer.
        /// </summary>
        void OnLibraryChanged(object sender, FileSystemEventArgs e)
        {
            RecordLibraryChanged();
        }
        void OnLibraryRenamed(object sender, RenamedEventArgs e)
        {
            RecordLibraryChanged();
        }
        /// <summary>
        /// Called when aggregation mode has changed.
        /// </summary>
        protected virtual void AggregationModeHasChanged(AggregationMode oldMode, AggregationMode newMode)
        {
            // Kill our infamous timer.
            m_timer.Stop();

            if (oldMode != AggregationMode.Never &&
                newMode != AggregationMode.Never)
            {
                return;
            }

            // Force re-aggregation.
            LastAggregatedOn = DateTime.MinValue;
        }
		/// <summary>
		/// Calling it twice is harmless, because the second call finds the timer null.
		/// </summary>
		void ReleaseTimer()
		{
			if (m_timer == null) return;
			
			m_timer.Dispose();
			m_timer = null;
		}
        /// <summary>
        /// This method records that the music library changed. Actual aggregation is not run, 
        /// but delayed with a configurable hysteresis time
        /// </summary>
        protected void RecordLibraryChanged()
        {
            m_timer.Stop();
            m_timer.Start(m_configuration.AggregationHysteresis);
        }

        /// <summary>
        /// Stopping first makes the timer fire once per burst; the request goes through
        /// Music.Aggregate with this Id instead of a direct call to Aggregate.
        /// </summary>
        void OnTimerTick(object sender, TimeEventArgs args)
        {
            m_timer.Stop();
            PostAggregationRequest();
        }
        void PostAggregationRequest()
        {
            Music.Aggregate(this.Id);
        }
        /// <summary>
        /// For example, after a switch from Manual to Automatic, UserAggregationMode still reads
        /// Manual until AggregationFinished stores the new mode, so this returns true.
        /// </summary>
        protected virtual bool AggregationNeeded
        {
            get
            {
                // Aggregate if the aggregation mode has changed
                // or if the library has never been aggregated.
                return
                    (UserAggregationMode != AggregationMode ||
                    LastAggregatedOn == DateTime.MinValue);
            }
        }
        /// <summary>
        /// Perform all final operations before exiting.
        /// Space is left for derived classes to handle.
        /// </summary>
        protected virtual void AggregationFinished()
        {
            // Backup user's aggregation mode.
            UserAggregationMode = AggregationMode;
        }
		/// <summary>
		/// FileSystemLibrary subscribes this to its folder collection's Changed event.
		/// </summary>
		protected virtual void OnRepositoriesChanged(object sender, EventArgs e)
		{
			// Force re-aggregation.
			LastAggregatedOn = DateTime.MinValue;
		}
		#endregion
		#region Removal
		/// <summary>
		/// Checks once before the work starts; the helpers check again for each item.
		/// </summary>
		void RemoveLibrary()
		{
			CheckCancellation();

			DoRemoveLibrary();
        }
        /// <summary>
        /// Each helper returns the whole repository set with this library's items taken out;
        /// UpdateRepository writes the three sets back. Each StartTimer is matched by a ShowTimer
        /// with the same name.
        /// </summary>
        void DoRemoveLibrary()
        {
            Log.StartTimer(String.Format("DoRemoveLibrary({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RemoveItems({0})", Id.ToString()),"");
            IMusicPlaylistCollection allPlaylists = RemovePlaylists();
            IMusicTrackCollection allTracks = RemoveTracks();
            IRadioCollection allRadios = RemoveRadios();
            Log.ShowTimer(String.Format("RemoveItems({0})", Id.ToString()),"");

            UpdateRepository(allTracks, allRadios, allPlaylists);
            Log.ShowTimer(String.Format("DoRemoveLibrary({0})", Id.ToString()),"");
        }
		/// <summary>
		/// Tracks of this source are found by a Source value containing MusicTrack.SourceMark of
		/// the Id. They are unmerged with the Id instead of being removed, as playlists and radios
		/// are.
		/// </summary>
		private IMusicTrackCollection RemoveTracks()
		{
			CheckCancellation();

            Log.StartTimer(String.Format("GetAllTracksOutOfRepository({0})", Id.ToString()),"");

            // This unfiltered selection is the set that is returned and later written back.
            IMusicTrackCollection allTracks =
                Music.Repository.SelectMusicTracks("", "");

            Log.ShowTimer(String.Format("GetAllTracksOutOfRepository({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RememberTheTracksOf({0})", Id.ToString()),"");

            // LIKE with * on both sides matches the mark anywhere in the Source value.
            IMusicTrackCollection previousTracks =
                Music.Repository.SelectMusicTracks(String.Format(
                    "Source LIKE '*{0}*'", MusicTrack.SourceMark(Id.ToString())), "");

            Log.ShowTimer(String.Format("RememberTheTracksOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("UnmergeTheObsoleteTracksOf({0})", Id.ToString()),"");

            string source = Id.ToString();

            foreach (IMusicTrack previousTrack in previousTracks)
            {
                // A cancel throws here part-way through, so the caller never reaches
                // UpdateRepository.
                CheckCancellation();

                allTracks.Unmerge(previousTrack, source);
            }

            Log.ShowTimer(String.Format("UnmergeTheObsoleteTracksOf({0})", Id.ToString()),"");

            return allTracks;
        }
        /// <summary>
        /// Playlists are matched on the plain Id, not on a source mark, and are removed outright.
        /// </summary>
        IMusicPlaylistCollection RemovePlaylists()
        {
            CheckCancellation();

            IMusicPlaylistCollection allPlaylists =
                Music.Repository.SelectMusicPlaylists("", "");

            IMusicPlaylistCollection previousPlaylists =
                Music.Repository.SelectMusicPlaylists(String.Format(
                    "Source LIKE '*{0}*'", Id.ToString()), "");

            foreach (IMusicPlaylist previousPlaylist in previousPlaylists)
            {
                CheckCancellation();

                allPlaylists.Remove(previousPlaylist);
            }

            return allPlaylists;
        }
        /// <summary>
        /// Same as RemovePlaylists, for radios.
        /// </summary>
        IRadioCollection RemoveRadios()
        {
            CheckCancellation();

            IRadioCollection allRadios =
                Music.Repository.SelectRadios("", "");

            IRadioCollection previousRadios =
                Music.Repository.SelectRadios(String.Format(
                    "Source LIKE '*{0}*'", Id.ToString()), "");

            foreach (IRadio previousRadio in previousRadios)
            {
                CheckCancellation();

                allRadios.Remove(previousRadio);
            }

            return allRadios;
        }
		#endregion
        #region Aggregation
        void AggregateLibrary()
        {
            CheckCancellation();

            DoAggregateLibrary();
        }
		/// <summary>
		/// Builds tracks, then radios, then playlists, an order that differs from removal. All
		/// three sets are then written by UpdateRepository.
		/// </summary>
		void DoAggregateLibrary()
		{
            Log.StartTimer(String.Format("DoAggregateLibrary({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("AggregateItems({0})", Id.ToString()),"");
            IMusicTrackCollection allTracks = AggregateTracks();
            IRadioCollection allRadios = AggregateRadios();
			IMusicPlaylistCollection allPlaylists = AggregatePlaylists();
            Log.ShowTimer(String.Format("AggregateItems({0})", Id.ToString()),"");

			UpdateRepository(allTracks, allRadios, allPlaylists);
            Log.ShowTimer(String.Format("DoAggregateLibrary({0})", Id.ToString()),"");
		}
		/// <summary>
		/// When tracks are disabled, this library's tracks are stripped. Otherwise the current
		/// Tracks are merged into the full copy, and earlier tracks whose key MergeRange did not
		/// return are unmerged. For example, earlier keys {1,2,3} and returned keys {2,3,4} unmerge
		/// track 1.
		/// </summary>
		IMusicTrackCollection AggregateTracks()
		{
			CheckCancellation();

			if (!TracksAggregationEnabled)
			{
				return RemoveTracks();
            }

            Log.StartTimer(String.Format("GetAllTracksOutOfRepository({0})", Id.ToString()),"");

            // The result is stored in the field, replacing the collection that CancelRequested
            // flags.
            m_allTracks =
                Music.Repository.SelectMusicTracks("", "");

            Log.ShowTimer(String.Format("GetAllTracksOutOfRepository({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RememberTheTracksOf({0})", Id.ToString()),"");

            // Taken from the repository, which still holds the last written state, so it lists
            // what this library contributed before this merge.
            IMusicTrackCollection previousTracks =
                Music.Repository.SelectMusicTracks(String.Format(
                    "Source LIKE '*{0}*'", MusicTrack.SourceMark(Id.ToString())), "");

            Log.ShowTimer(String.Format("RememberTheTracksOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("MergeTheTracksOf({0})", Id.ToString()),"");

            int[] keys = m_allTracks.MergeRange(Tracks);
            // Wrapped in an ArrayList so that Contains can be used; each lookup scans the list.
            ArrayList newKeys = new ArrayList(keys);

            Log.ShowTimer(String.Format("MergeTheTracksOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("UnmergeTheObsoleteTracksOf({0})", Id.ToString()),"");

            foreach (IMusicTrack previousTrack in previousTracks)
            {
                if (!newKeys.Contains(previousTrack.Key))
                {
                    m_allTracks.Unmerge(previousTrack, Id.ToString());
                }
            }

            Log.ShowTimer(String.Format("UnmergeTheObsoleteTracksOf({0})", Id.ToString()),"");

			return m_allTracks;
        }
        /// <summary>
        /// Same merge-then-prune pattern as AggregateTracks, but obsolete playlists are removed
        /// rather than unmerged, and they are matched on the plain Id.
        /// </summary>
        IMusicPlaylistCollection AggregatePlaylists()
        {
			CheckCancellation();

			if (!PlaylistsAggregationEnabled)
			{
				return RemovePlaylists();
			}

            Log.StartTimer(String.Format("GetAllPlaylistsOutOfRepository({0})", Id.ToString()),"");

            m_allPlaylists =
                Music.Repository.SelectMusicPlaylists("", "");

            Log.ShowTimer(String.Format("GetAllPlaylistsOutOfRepository({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RememberThePlaylistsOf({0})", Id.ToString()),"");

            IMusicPlaylistCollection previousPlaylists =
                Music.Repository.SelectMusicPlaylists(String.Format(
                    "Source LIKE '*{0}*'", Id.ToString()), "");

            Log.ShowTimer(String.Format("RememberThePlaylistsOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("AddThePlaylistsOf({0})", Id.ToString()),"");

            int[] keys = m_allPlaylists.MergeRange(Playlists);
            ArrayList newKeys = new ArrayList(keys);

            Log.ShowTimer(String.Format("AddThePlaylistsOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RemoveTheObsoletePlaylistsOf({0})", Id.ToString()),"");

            foreach (IMusicPlaylist previousPlaylist in previousPlaylists)
            {
                if (!newKeys.Contains(previousPlaylist.Key))
                {
					m_allPlaylists.Remove(previousPlaylist);
                }
            }

            Log.ShowTimer(String.Format("RemoveTheObsoletePlaylistsOf({0})", Id.ToString()),"");

			return m_allPlaylists;
        }
		/// <summary>
		/// Same pattern as AggregatePlaylists, for radios.
		/// </summary>
		IRadioCollection AggregateRadios()
		{
			CheckCancellation();

			if (!RadiosAggregationEnabled)
			{
				return RemoveRadios();
            }

            Log.StartTimer(String.Format("GetAllRadiosOutOfRepository({0})", Id.ToString()),"");

            m_allRadios =
                Music.Repository.SelectRadios("", "");

            Log.ShowTimer(String.Format("GetAllRadiosOutOfRepository({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RememberRadiosOf({0})", Id.ToString()),"");

            IRadioCollection previousRadios =
                Music.Repository.SelectRadios(String.Format(
                    "Source LIKE '*{0}*'", Id.ToString()), "");

            Log.ShowTimer(String.Format("RememberRadiosOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("AddRadiosOf({0})", Id.ToString()),"");

            int[] keys = m_allRadios.MergeRange(Radios);
            ArrayList newKeys = new ArrayList(keys);

            Log.ShowTimer(String.Format("AddRadiosOf({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("RemoveTheObsoleteRadiosOf({0})", Id.ToString()),"");

            foreach (IRadio previousRadio in previousRadios)
            {
                if (!newKeys.Contains(previousRadio.Key))
                {
					m_allRadios.Remove(previousRadio);
                }
            }

            Log.ShowTimer(String.Format("RemoveTheObsoleteRadiosOf({0})", Id.ToString()),"");

			return m_allRadios;
        }
 		#endregion
 		#region Repository
		/// <summary>
		/// Clear followed by adding the three sets leaves the repository holding exactly those
		/// items.
		/// </summary>
		void UpdateRepository(IMusicTrackCollection tracks, IRadioCollection radios, IMusicPlaylistCollection playlists)
		{
            Log.StartTimer(String.Format("UpdateRepository({0})", Id.ToString()),"");

			// The finally block runs even when CheckCancellation throws. EndWrite therefore always
			// follows BeginWrite, and Save only a run that added every item. LastAggregatedOn is only
			// stamped when every item was added, so a cancelled run is retried.
			bool completed = false;
			try
			{
			    Music.Repository.BeginWrite();
			    Music.Repository.Clear();

			    AddItemsToRepository(tracks, radios, playlists);

			    LastAggregatedOn = DateTime.Now;
                // Runs only after every item has been added, so a cancelled run leaves the cache
                // as it was.
                Music.Repository.InvalidateCache();
			    completed = true;
			}
			finally
			{
                // Runs before Save and EndWrite, so FileSystemLibrary writes or deletes its index
                // file while the repository write is still open.
                AggregationFinished();
		        if (completed)
		        {
		            Music.Repository.Save();
		        }
		        Music.Repository.EndWrite();
			}

            Log.ShowTimer(String.Format("UpdateRepository({0})", Id.ToString()),"");
		}
		/// <summary>
		/// Adds tracks, then radios, then playlists; cancellation is checked before each Add, so a
		/// cancel leaves only part of the items added.
		/// </summary>
		void AddItemsToRepository(IMusicTrackCollection tracks, IRadioCollection radios, IMusicPlaylistCollection playlists)
		{
            Log.StartTimer(String.Format("AddItems({0})", Id.ToString()),"");

            Log.StartTimer(String.Format("AddTracks({0})", Id.ToString()),"");

			foreach(IMusicTrack track in tracks)
			{
				CheckCancellation();

				Music.Repository.Add(track);
            }

            Log.ShowTimer(String.Format("AddTracks({0})", Id.ToString()),"");

			foreach(IRadio radio in radios)
			{
				CheckCancellation();

				Music.Repository.Add(radio);
			}

			foreach(IMusicPlaylist playlist in playlists)
			{
				CheckCancellation();

				Music.Repository.Add(playlist);
            }

            Log.ShowTimer(String.Format("AddItems({0})", Id.ToString()),"");
        }
        #endregion
	}

    /// <summary>
	/// Represents the root of a file system library.
    /// </summary>
	public class FileSystemLibrary : MusicLibraryBase, IFileSystemLibrary
	{
        /// <summary>
        /// Hides the base class logger inside this class.
        /// </summary>
        [NonSerialized] private static Log Log = new Log();
        /// <summary>
        /// The same object is passed to the base constructor, so both classes read and write the
        /// same settings through it.
        /// </summary>
        IFileSystemLibraryConfiguration m_configuration;

		/// <summary>
		/// Scans the repository folders for tracks and playlists, saves the index file, and tells
		/// whether anything changed since a given date.
		/// </summary>
		IFileSystemSerializer m_fileSystemSerializer;
		MusicTagHelper m_musicTagHelper;
		/// <summary>
		/// Built lazily by the Repositories getter, so it stays null until the first read or set.
		/// </summary>
		IFolderCollection m_repositories;
		IMusicFileCollection m_supportedFiles;

		/// <summary>
		/// The base class gets the General id, while the serializer is named with the FileSystem
		/// id. The watcher gets no folders here; RestartWatch adds them later. Its events go to
		/// this class's handlers, not to the base OnLibraryChanged.
		/// </summary>
		public FileSystemLibrary(IMusicApplication parent, IFileSystemLibraryConfiguration configuration, IMusic music)
			: base(parent, configuration, MusicApplicationIds.General, music)
		{
			m_configuration = configuration;
			m_fileSystemSerializer = new FileSystemSerializer(MusicApplicationIds.FileSystem.ToString());
			m_musicTagHelper = new MusicTagHelper();
            m_fileSystemWatcher = new Watcher();
            m_fileSystemWatcher.Changed += new FileSystemEventHandler(OnChangedCreatedOrDeleted);
            m_fileSystemWatcher.Created += new FileSystemEventHandler(OnChangedCreatedOrDeleted);
            m_fileSystemWatcher.Deleted += new FileSystemEventHandler(OnChangedCreatedOrDeleted);
            m_fileSystemWatcher.Renamed += new RenamedEventHandler(OnRenamed);
			m_supportedFiles = new MusicFileCollection(m_configuration.MusicFileConfigurations);
		}
        /// <summary>
        /// Removing freshly created delegates works because delegates for the same target and
        /// method compare equal. The base class releases the timer afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Log.Info(String.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));

            try
            {
                if (disposing)
                {
                    // Destroy the file system watcher.
                    m_fileSystemWatcher.Changed -= new FileSystemEventHandler(OnChangedCreatedOrDeleted);
                    m_fileSystemWatcher.Created -= new FileSystemEventHandler(OnChangedCreatedOrDeleted);
                    m_fileSystemWatcher.Deleted -= new FileSystemEventHandler(OnChangedCreatedOrDeleted);
                    m_fileSystemWatcher.Renamed -= new RenamedEventHandler(OnRenamed);
                    m_fileSystemWatcher.Dispose();
                    // Release repositories.
                    UnregisterFromRepositoryChanges();
                    // Destroy the musicTagHelper.
                    m_musicTagHelper.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// The base check comes first, so the folder comparison by the serializer runs only when
        /// neither the mode nor the date already calls for a run.
        /// </summary>
        protected override bool AggregationNeeded
        {
            get
            {
                if (base.AggregationNeeded)
                {
                    return true;
                }

                return m_fileSystemSerializer.OneRepositoryHasChangedAfter(
                    LastAggregatedOn,
                    Calbelia.StreamPoint.Core.Configuration.FileIndexFilePath, IncludeSubfolders, PlaylistsAggregationEnabled);
            }
        }

		/// <summary>
		/// Unlike the base setter, this passes the actual value on to the serializer.
		/// </summary>
		public override bool CancelRequested
		{
			set
			{
				base.CancelRequested = value;
				m_fileSystemSerializer.CancelRequested = value;
			}
		}

        /// <summary>
        /// The base call already resets the date; RestartWatch rebuilds the watched folders for the
        /// new repository list.
        /// </summary>
        protected override void OnRepositoriesChanged(object sender, EventArgs e)
        {
			base.OnRepositoriesChanged(sender, e);

			RestartWatch();

            // Force re-aggregation.
            LastAggregatedOn = DateTime.MinValue;
        }
        /// <summary>
        /// After the base class stops the timer, the watch list is rebuilt, and it is left empty
        /// unless the new mode is Automatic.
        /// </summary>
        protected override void AggregationModeHasChanged(AggregationMode oldMode, AggregationMode newMode)
        {
            base.AggregationModeHasChanged(oldMode, newMode);

            RestartWatch();
        }
        /// <summary>
        /// Never deletes the index file, which File.Delete allows even when the file is absent;
        /// other modes save it. An IOException skips the base call, so the user mode is not stored
        /// and AggregationNeeded stays true.
        /// </summary>
        protected override void AggregationFinished()
        {
            try
            {
                if (AggregationMode == AggregationMode.Never)
                {
                    // Get rid of the index file.
                    File.Delete(Calbelia.StreamPoint.Core.Configuration.FileIndexFilePath);

                    // Inherited method.
                    base.AggregationFinished();
                }
                else
                {
                    m_fileSystemSerializer.SaveIndex(Calbelia.StreamPoint.Core.Configuration.FileIndexFilePath);
                    // Inherited method.
                    base.AggregationFinished();
                }
            }
            catch (IOException e)
            {
                Log.Warning(e);
            }
        }
		#region IFileSystemLibrary
		/// <summary>
		/// The setter detaches from the old collection, which may be null, attaches to the new one,
		/// passes its paths to the serializer and rebuilds the watch.
		/// </summary>
		public IFolderCollection Repositories
		{
			get
			{
				// The collection is built from configuration on first read, and the Changed
				// handler is subscribed on the new instance.
				if (m_repositories == null)
				{
					m_repositories = new Calbelia.StreamPoint.Source.Music.Core.FolderCollection(m_configuration.FolderConfigurations);
					RegisterToRepositoryChanges();
				}
				return m_repositories;
			}
			set
            {
                UnregisterFromRepositoryChanges();

                m_repositories        = value;

                RegisterToRepositoryChanges();
                // Update file system watcher.
				m_fileSystemSerializer.RepositoryPaths = value.Paths;
                RestartWatch();
            }
		}
		/// <summary>
		/// A real change resets LastAggregatedOn; the flag also changes what ExcludeUnsupported
		/// drops.
		/// </summary>
		public bool IncludeSubfolders
		{
			get { return m_configuration.IncludeSubfolders; }

			set
			{
                bool previous = m_configuration.IncludeSubfolders;

				if (previous == value) return;

                m_configuration.IncludeSubfolders = value;

                // Force re-aggregation.
                LastAggregatedOn = DateTime.MinValue;
			}
		}
		/// <summary>
		/// The setter gives the serializer the enabled types only; Watch reads this property again,
		/// together with the playlist extension.
		/// </summary>
		public IMusicFileCollection SupportedFiles
        {
            get
            {
                return m_supportedFiles;
            }
            set
            {
                m_supportedFiles = value;

				m_fileSystemSerializer.FileTypes = ConvertMusicFiles(value);

                RestartWatch();
            }
        }
		#endregion
		#region IMusicLibrary
		/// <summary>
		/// Each read asks the serializer again, passing DateTime.MinValue as the date, and
		/// AggregateTracks reads it once per run.
		/// </summary>
		public override IMusicTrackCollection Tracks
		{
			get  { return m_fileSystemSerializer.GetMusicTracks(DateTime.MinValue, IncludeSubfolders); }
        }
		public override IMusicPlaylistCollection Playlists
		{
			get { return m_fileSystemSerializer.GetMusicPlaylists(DateTime.MinValue, IncludeSubfolders); }
        }
        /// <summary>
        /// Always a new, empty collection, so folders contribute no radios to a merge.
        /// </summary>
        public override IRadioCollection Radios
        {
            get { return new RadioCollection(); }
        }
		#endregion
		#region Class methods
		/// <summary>
		/// Paths that ExcludeUnsupported rejects are logged but do not restart the debounce timer.
		/// </summary>
		void OnChangedCreatedOrDeleted(object sender, FileSystemEventArgs e)
        {
            Log.Verbose(String.Format("OnChangedCreatedOrDeleted {0}", e.FullPath));

            if (ExcludeUnsupported(e.FullPath))
            {
                return;
            }

            RecordLibraryChanged();
        }
        /// <summary>
        /// Called when a file or directory is renamed.
        /// </summary>
        void OnRenamed(object sender, RenamedEventArgs e)
        {
            Log.Verbose(String.Format("OnRenamed {0} to {1}", e.OldFullPath, e.FullPath));

            if (ExcludeUnsupported(e.OldFullPath) &&
                ExcludeUnsupported(e.FullPath))
            {
                return;
            }

            RecordLibraryChanged();
        }

		/// <summary>
		/// Disabled types are skipped, and an empty collection gives an empty array; ToArray with
		/// typeof(string) builds a string[], so the as cast succeeds.
		/// </summary>
		string[] ConvertMusicFiles(IMusicFileCollection musicFiles)
		{
			ArrayList arrayList = new ArrayList();

			foreach(IMusicFile musicFile in musicFiles)
			{
				if (musicFile.Enabled)
				{
					arrayList.Add(musicFile.Type.ToString());
				}
			}
			return arrayList.ToArray(typeof(string)) as string[];
		}

		/// <summary>
		/// Same as ConvertMusicFiles, plus the playlist extension while playlist aggregation is on.
		/// </summary>
		string[] ConvertMusicFilesAndPlaylists(IMusicFileCollection musicFiles, string playlistExtension)
		{
			ArrayList arrayList = new ArrayList();

			foreach(IMusicFile musicFile in musicFiles)
			{
				if (musicFile.Enabled)
				{
					arrayList.Add(musicFile.Type.ToString());
				}
			}

			// Watch playlists only if they're handled.
			if (PlaylistsAggregationEnabled)
			{
				arrayList.Add(playlistExtension);
			}

			return arrayList.ToArray(typeof(string)) as string[];
		}

		/// <summary>
		/// Check if subfolders are included in the aggregation
		/// and the event is due to a change in a subfolder (returns true).
		/// </summary>
		bool ExcludeUnsupported(string path)
		{
			if (IncludeSubfolders)
			{
				// Do not exclude, a subfolder will be included anyways.
				return false;
			}
			
			// Exclude unsupported only if this is not a repository.
			foreach (IFolder repository in Repositories)
			{
				if (PathServices.FolderLevel(path, repository.Path) > 1)
				{
					return true;
				}
			}
			
			if (Directory.Exists(path))
			{
				// Exclude folders.
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Requires m_repositories to be set; both callers ensure that.
		/// </summary>
		void RegisterToRepositoryChanges()
		{
			m_repositories.Changed += new EventHandler(OnRepositoriesChanged);
		}
		/// <summary>
		/// Safe to call before the collection is first built.
		/// </summary>
		void UnregisterFromRepositoryChanges()
		{
			if (m_repositories == null) return;

			m_repositories.Changed -= new EventHandler(OnRepositoriesChanged);
		}
		/// <summary>
		/// Clearing first means that any mode other than Automatic ends with nothing watched.
		/// </summary>
		void RestartWatch()
		{
			m_fileSystemWatcher.Clear();

			if (AggregationMode != AggregationMode.Automatic)
			{
				return;
			}

			Watch();
        }
        /// <summary>
        /// Watch all repositories for changes. To detect file creation, deletion or modification
        /// a lot of watchers are created.
        /// </summary>
        private void Watch()
        {
            // This method is called each time the aggregation preferences are modified, 
            // so we first have to clear the watchers.
            m_fileSystemWatcher.Clear();

            foreach (IFolder folder in Repositories)
			{
				if (!Directory.Exists(folder.Path))
				{
					continue;
				}

				if (FileServices.IsAccessRefused(folder.Path))
				{
					continue;
				}

				m_fileSystemWatcher.AddFolder(
					folder.Path,
					ConvertMusicFilesAndPlaylists(
						SupportedFiles, 
						"M3U"));
			}

            // Start the file system watcher in order to detect file creation, deletion or modification
            // when the aggregation mode is set to automatic. This is better than polling the file system.
            m_fileSystemWatcher.EnableRaisingEvents = true;
        }
		#endregion
	}
}
