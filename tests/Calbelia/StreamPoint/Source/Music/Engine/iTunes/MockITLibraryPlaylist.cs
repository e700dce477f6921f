using System;
using iTunesLib;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	/// General mock of an iTunesLibrary playlist
	public class MockITLibraryPlaylist : AbstractMock, IMock, IITLibraryPlaylist
	{

		#region constructors

		// Default constructor
		public MockITLibraryPlaylist()
		{
		}

		#endregion

		#region delegates
		
		// Delegate for method GetITObjectIDs
		public delegate void GetITObjectIDsDelegate(out Int32 sourceID, out Int32 playlistID, out Int32 trackID, out Int32 databaseID);

		// Delegate for method Delete
		public delegate void DeleteDelegate();

		// Delegate for method PlayFirstTrack
		public delegate void PlayFirstTrackDelegate();

		// Delegate for method Print
		public delegate void PrintDelegate(Boolean showPrintDialog, ITPlaylistPrintKind printKind, String theme);

		// Delegate for method Search
		public delegate IITTrackCollection SearchDelegate(String searchText, ITPlaylistSearchField searchFields);

		// Delegate for method AddFile
		public delegate IITOperationStatus AddFileDelegate(String filePath);

		// Delegate for method AddFiles
		public delegate IITOperationStatus AddFilesDelegate(ref Object filePaths);
		
		// Delegate for method AddURL
		public delegate IITURLTrack AddURLDelegate(String URL);
		
		// Delegate for method AddTrack
		public delegate IITTrack AddTrackDelegate(ref Object iTrackToAdd);

		#endregion

		#region public methods

		/// Property for the callback for method GetITObjectIDs
		public GetITObjectIDsDelegate getITObjectIDsCallBack
		{
			// Only a setter is exposed, so a test can install or clear the callback but never read
			// it back; assigning null restores the all-zero defaults.
			set
			{
				m_getITObjectIDsCallBack = value;
			}
		}

		///<summary>
		///Retrieves the source ID, playlist ID, track ID, and database ID of the playlist.
		///</summary>
		public void GetITObjectIDs(out Int32 sourceID, out Int32 playlistID, out Int32 trackID, out Int32 databaseID)
		{
			// Set default return values
			sourceID = 0;
			// Out parameters must be assigned on every path, so these zeros are what a caller gets
			// whenever no callback is set.
			playlistID = 0;
			trackID = 0;
			databaseID = 0;
			
			// Look for set return values
			if (m_getITObjectIDsCallBack != null) 
			{
				// The callback may overwrite any or all four values; the log below records
				// whatever it left, not the defaults.
				m_getITObjectIDsCallBack(out sourceID, out playlistID, out trackID, out databaseID);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("GetITObjectIDs", new object[] { sourceID, playlistID, trackID, databaseID }));
		}

		/// Property for the callback for method Delete
		public DeleteDelegate deleteCallBack
		{
			set
			{
				m_deleteCallBack = value;
			}
		}

		///<summary>
		///Deletes the playlist.
		///</summary>
		public void Delete()
		{
			// Look for set return values
			if (m_deleteCallBack != null) 
			{
				// The callback runs before the step is logged, so a callback that throws leaves no
				// "Delete" entry in the execution log.
				m_deleteCallBack();
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("Delete"));
		}

		/// Property for the callback for method PlayFirstTrack
		public PlayFirstTrackDelegate playFirstTrackCallBack
		{
			set
			{
				m_playFirstTrackCallBack = value;
			}
		}

		///<summary>
		///Plays the music playlist.
		///</summary>
		public void PlayFirstTrack()
		{
			// Look for set return values
			if (m_playFirstTrackCallBack != null) 
			{
				// Same order as Delete: if the callback throws, "PlayFirstTrack" is never
				// recorded.
				m_playFirstTrackCallBack();
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("PlayFirstTrack"));
		}

		/// Property for the callback for method Print
		public PrintDelegate printCallBack
		{
			set
			{
				m_printCallBack = value;
			}
		}

		///<summary>
		///Prints the playlist.
		///</summary>
		public void Print(Boolean showPrintDialog, ITPlaylistPrintKind printKind, String theme)
		{
			// Look for set return values
			if (m_printCallBack != null) 
			{
				// The arguments are passed to the callback unchanged and then logged in the same
				// order they were received.
				m_printCallBack(showPrintDialog, printKind, theme);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("Print", new object[] { showPrintDialog, printKind, theme}));
		}

		/// Property for the callback for method Search
		public SearchDelegate searchCallBack
		{
			set
			{
				m_searchCallBack = value;
			}
		}

		///<summary>
		///Searches the playlist for specific track names, album names, and/or artist names.
		///</summary>
		public IITTrackCollection Search(String searchText, ITPlaylistSearchField searchFields)
		{
			// Set default return values
			IITTrackCollection searchReturn_ = null;

			// Look for set return values
			if (m_searchCallBack != null) 
			{
				// Without a callback Search returns null, so code under test that walks the result
				// needs a callback set.
				searchReturn_ = m_searchCallBack(searchText, searchFields);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("Search", new object[] { searchText, searchFields }));
			
			// Return results.
			return searchReturn_;
		}

		/// Property for the callback for method AddFile
		public AddFileDelegate addFileCallBack
		{
			set
			{
				m_addFileCallBack = value;
			}
		}

		///<summary>
		///Adds the specified file to the playlist.
		///</summary>
		public IITOperationStatus AddFile(String filePath)
		{
			// Set default return values
			IITOperationStatus addFileReturn_ = null;

			// Look for set return values
			if (m_addFileCallBack != null) 
			{
				// With no callback AddFile returns a null status; tests of code that waits on the
				// status must supply one.
				addFileReturn_ = m_addFileCallBack(filePath);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("AddFile", new object[] { filePath}));
			
			// Return results.
			return addFileReturn_;
		}

		/// Property for the callback for method AddFiles
		public AddFilesDelegate addFilesCallBack
		{
			set
			{
				m_addFilesCallBack = value;
			}
		}

		///<summary>
		///Adds the specified files or folders to the playlist.
		///</summary>
		public IITOperationStatus AddFiles(ref Object filePaths)
		{
			// Set default return values
			IITOperationStatus addFilesReturn_ = null;

			// Look for set return values
			if (m_addFilesCallBack != null) 
			{
				// Because filePaths is passed by ref, the callback can replace it, and the log
				// records the replaced value rather than the one the caller passed.
				addFilesReturn_ = m_addFilesCallBack(ref filePaths);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("AddFiles", new object[] { filePaths}));
			
			// Return results.
			return addFilesReturn_;
		}

		/// Property for the callback for method AddURL
		public AddURLDelegate addURLCallBack
		{
			set
			{
				m_addURLCallBack = value;
			}
		}

		///<summary>
		///Adds a radio station URL to the playlist.
		///</summary>
		public IITURLTrack AddURL(String URL)
		{
			// Set default return values
			IITURLTrack addURLReturn_ = null;

			// Look for set return values
			if (m_addURLCallBack != null) 
			{
				// A null URL is forwarded and logged as is; nothing here rejects it.
				addURLReturn_ = m_addURLCallBack(URL);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("AddURL", new object[] { URL}));
			
			// Return results.
			return addURLReturn_;
		}

		/// Property for the callback for method AddTrack
		public AddTrackDelegate addTrackCallBack
		{
			set
			{
				m_addTrackCallBack = value;
			}
		}

		///<summary>
		///You can use this method to add files that are not part of your iTunes library to a playlist.
		///</summary>
		public IITTrack AddTrack(ref Object iTrackToAdd)
		{
			// Set default return values
			IITTrack addTrackReturn_ = null;

			// Look for set return values
			if (m_addTrackCallBack != null) 
			{
				// As with AddFiles, the logged iTrackToAdd is the value after the callback had a
				// chance to reassign it.
				addTrackReturn_ = m_addTrackCallBack(ref iTrackToAdd);
			}
			
			// Add execution step to mock for logging.
			AddExecutionStep(new ExecutionStep("AddTrack", new object[] { iTrackToAdd}));
			
			// Return results.
			return addTrackReturn_;
		}

		#endregion

		#region public properties
		
		///<summary>
		///Returns a collection of the tracks in the playlist.
		///</summary>
		public iTunesLib.IITTrackCollection Tracks
		{
			get
			{
				// Reads are logged but writes are not, so test setup through this setter leaves no
				// trace in the execution log.
				AddExecutionStep(new ExecutionStep("get_Tracks"));
				return m_tracks;
			}
			set
			{
				m_tracks = value;
			}
		}
		
		///<summary>
		///Sets or returns whether the playlist is visible in the Source list.
		///</summary>
		public Boolean Visible
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Visible"));
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}
		
		///<summary>
		///Returns the length of the playlist in MM:SS format.
		///</summary>
		public String Time
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Time"));
				return m_time;
			}
			set
			{
				m_time = value;
			}
		}
		
		///<summary>
		///Sets or returns the playback repeat mode.
		///</summary>
		public iTunesLib.ITPlaylistRepeatMode SongRepeat
		{
			set
			{
				// SongRepeat, Shuffle and Name are the properties whose setters are logged as
				// well, so a test can check what the code under test assigned to them.
				AddExecutionStep(new ExecutionStep("set_SongRepeat", value));
				m_songRepeat = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_SongRepeat"));
				return m_songRepeat;
			}
		}
		
		///<summary>
		///Returns the total size of the playlist in bytes.
		///</summary>
		public double Size
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Size"));
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}
		
		///<summary>
		///Sets or returns whether shuffle is on or off.
		///</summary>
		public Boolean Shuffle
		{
			set
			{
				// The step is recorded before the field changes, with the new value as its
				// argument.
				AddExecutionStep(new ExecutionStep("set_Shuffle", value));
				m_shuffle = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Shuffle"));
				return m_shuffle;
			}
		}
		
		///<summary>
		///Returns the total time of the playlist in seconds.
		///</summary>
		public Int32 Duration
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Duration"));
				return m_duration;
			}
			set
			{
				m_duration = value;
			}
		}
		
		///<summary>
		///Returns the parent source of the playlist.
		///</summary>
		public IITSource Source
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Source"));
				return m_source;
			}
			set
			{
				m_source = value;
			}
		}
		
		///<summary>
		///Returns the kind of playlist.
		///</summary>
		public iTunesLib.ITPlaylistKind Kind
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Kind"));
				return m_kind;
			}
			set
			{
				m_kind = value;
			}
		}
		
		///<summary>
		///Returns the unique database ID.
		///</summary>
		public Int32 TrackDatabaseID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_TrackDatabaseID"));
				return m_trackDatabaseID;
			}
			set
			{
				m_trackDatabaseID = value;
			}
		}
		
		///<summary>
		///Returns the iTunes track.
		///</summary>
		public Int32 trackID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_trackID"));
				return m_trackID;
			}
			set
			{
				m_trackID = value;
			}
		}
		
		///<summary>
		///Returns the iTunes playlist.
		///</summary>
		public Int32 playlistID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_playlistID"));
				return m_playlistID;
			}
			set
			{
				m_playlistID = value;
			}
		}
		
		///<summary>
		///Returns the iTunes source.
		///</summary>
		public Int32 sourceID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_sourceID"));
				return m_sourceID;
			}
			set
			{
				m_sourceID = value;
			}
		}
		
		///<summary>
		///Returns the index of the object in internal application order.
		///</summary>
		public Int32 Index
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Index"));
				return m_index;
			}
			set
			{
				m_index = value;
			}
		}
		
		///<summary>
		///Sets or returns the name of the playlist.
		///</summary>
		public String Name
		{
			set
			{
				// Name setters are logged too, which means any setup that assigns a name adds a
				// "set_Name" entry before the code under test runs.
				AddExecutionStep(new ExecutionStep("set_Name", value));
				m_name = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Name"));
				return m_name;
			}
		}
		
		#endregion

		#region private fields

		/// <summary>
		/// Unset fields keep the default for their type: null for the references and strings, zero
		/// for the numbers and enums, false for the flags.
		/// </summary>
		private IITTrackCollection m_tracks;
		
		private bool m_visible;
		
		private String m_time;
		
		private ITPlaylistRepeatMode m_songRepeat;
		
		private Double m_size;
		
		private bool m_shuffle;
		
		private Int32 m_duration;
		
		private IITSource m_source;
		
		private ITPlaylistKind m_kind;
		
		private Int32 m_trackDatabaseID;
		
		private Int32 m_trackID;
		
		private Int32 m_playlistID;
		
		private Int32 m_sourceID;
		
		private Int32 m_index;
		
		private String m_name;
	
		// Variable holding callback for method GetITObjectIDs
		private GetITObjectIDsDelegate m_getITObjectIDsCallBack = null;

		// Variable holding callback for method Delete
		private DeleteDelegate m_deleteCallBack = null;

		// Variable holding callback for method PlayFirstTrack
		private PlayFirstTrackDelegate m_playFirstTrackCallBack = null;

		// Variable holding callback for method Print
		private PrintDelegate m_printCallBack = null;

		// Variable holding callback for method Search
		private SearchDelegate m_searchCallBack = null;

		// Variable holding callback for method AddFile
		private AddFileDelegate m_addFileCallBack = null;

		// Variable holding callback for method AddFiles
		private AddFilesDelegate m_addFilesCallBack = null;

		// Variable holding callback for method AddURL
		private AddURLDelegate m_addURLCallBack = null;

		// Variable holding callback for method AddTrack
		private AddTrackDelegate m_addTrackCallBack = null;

		#endregion
	}
}
