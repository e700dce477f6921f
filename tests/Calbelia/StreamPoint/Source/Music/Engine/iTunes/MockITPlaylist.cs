using System;
using iTunesLib;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	/// General mock of an iTunesLibrary playlist
	public class MockITPlaylist : AbstractMock, IMock, IITPlaylist
	{
        
		#region constructors
        
		///Default constructor
		public MockITPlaylist()
		{
		}
        
		#endregion
        
		#region delegates
        
		/// Delegate for method GetITObjectIDs
		public delegate void GetITObjectIDsDelegate(out Int32 sourceID, out Int32 playlistID, out Int32 trackID, out Int32 databaseID);

		/// Delegate for method Delete
		public delegate void DeleteDelegate();

		/// Delegate for method PlayFirstTrack
		public delegate void PlayFirstTrackDelegate();

		/// Delegate for method Print
		public delegate void PrintDelegate(Boolean showPrintDialog, ITPlaylistPrintKind printKind, String theme);

		/// Delegate for method Search
		public delegate IITTrackCollection SearchDelegate(String searchText, ITPlaylistSearchField searchFields);
        
		#endregion
        
		#region public methods
        
		/// Property for the callback for method GetITObjectIDs
		public GetITObjectIDsDelegate GetITObjectIDsCallBack
		{
			// Unlike the library playlist mock, these callback properties start with a capital
			// letter, so tests written for one mock do not compile against the other.
			set
			{
				getITObjectIDsCallBack_ = value;
			}
		}

        
		///<summary>
		///Retrieves the source ID, playlist ID, track ID, and database ID of the playlist.
		///</summary>
		public void GetITObjectIDs(out Int32 sourceID, out Int32 playlistID, out Int32 trackID, out Int32 databaseID)
		{
			sourceID = 0;
			playlistID = 0;
			trackID = 0;
			// Out parameters must be assigned before return; zeros stand whenever no callback is
			// installed.
			databaseID = 0;
            
			if (getITObjectIDsCallBack_ != null)
			{
				// Whatever the callback writes replaces the zeros and is what gets logged.
				getITObjectIDsCallBack_(out sourceID, out playlistID, out trackID, out databaseID);
			}
            
			AddExecutionStep(new ExecutionStep("GetITObjectIDs", new object[] { sourceID, playlistID, trackID, databaseID }));
		}


		/// Property for the callback for method Delete
		public DeleteDelegate DeleteCallBack
		{
			set
			{
				deleteCallBack_ = value;
			}
		}

        
		///<summary>
		///Deletes the playlist.
		///</summary>
		public void Delete()
		{
			if (deleteCallBack_ != null)
			{
				// A throwing callback skips the log step that follows.
				deleteCallBack_();
			}
            
			AddExecutionStep(new ExecutionStep("Delete"));
		}


		/// Property for the callback for method PlayFirstTrack
		public PlayFirstTrackDelegate PlayFirstTrackCallBack
		{
			set
			{
				playFirstTrackCallBack_ = value;
			}
		}

        
		///<summary>
		///Plays the music playlist.
		///</summary>
		public void PlayFirstTrack()
		{
			if (playFirstTrackCallBack_ != null)
			{
				playFirstTrackCallBack_();
			}
            
			AddExecutionStep(new ExecutionStep("PlayFirstTrack"));
		}


		/// Property for the callback for method Print
		public PrintDelegate PrintCallBack
		{
			set
			{
				printCallBack_ = value;
			}
		}

        
		///<summary>
		///Prints the playlist.
		///</summary>
		public void Print(Boolean showPrintDialog, ITPlaylistPrintKind printKind, String theme)
		{
			if (printCallBack_ != null)
			{
				// Arguments reach the callback unchanged and are logged afterwards.
				printCallBack_(showPrintDialog, printKind, theme);
			}
            
			AddExecutionStep(new ExecutionStep("Print", new object[] { showPrintDialog, printKind, theme }));
		}


		/// Property for the callback for method Search
		public SearchDelegate SearchCallBack
		{
			set
			{
				searchCallBack_ = value;
			}
		}

        
		///<summary>
		///Searches the playlist for specific track names, album names, and/or artist names.
		///</summary>
		public IITTrackCollection Search(String searchText, ITPlaylistSearchField searchFields)
		{
			// Call the method implementation
			IITTrackCollection searchReturn_ = searchCallBack_ == null ? null : searchCallBack_(searchText, searchFields);
			
			// Log the method and its results
			AddExecutionStep(new ExecutionStep("Search", new object[] { searchText, searchFields }, searchReturn_));

			// The step above records the result as well as the arguments, so a test can check what
			// was handed back, including null when no callback is set.
			return searchReturn_;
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
				// Getters here log the value they return, unlike the library playlist mock, which
				// logs only the property name.
				AddExecutionStep(new ExecutionStep("get_Tracks", tracks_));
				return tracks_;
			}
			set
			{
				tracks_ = value;
			}
		}

        
		///<summary>
		///Sets or returns whether the playlist is visible in the Source list.
		///</summary>
		public Boolean Visible
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Visible", visible_));
				return visible_;
			}
			set
			{
				visible_ = value;
			}
		}

        
		///<summary>
		///Returns the length of the playlist in MM:SS format.
		///</summary>
		public String Time
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Time", time_));
				return time_;
			}
			set
			{
				time_ = value;
			}
		}

        
		///<summary>
		///Sets or returns the playback repeat mode.
		///</summary>
		public iTunesLib.ITPlaylistRepeatMode SongRepeat
		{
			set
			{
				// The setter logs the incoming value before storing it.
				AddExecutionStep(new ExecutionStep("set_SongRepeat", value));
				songRepeat_ = value;
			}
            
			get
			{
				AddExecutionStep(new ExecutionStep("get_SongRepeat", songRepeat_));
				return songRepeat_;
			}
		}

        
		///<summary>
		///Returns the total size of the playlist in bytes.
		///</summary>
		public double Size
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Size", size_));
				return size_;
			}
			set
			{
				size_ = value;
			}
		}

        
		///<summary>
		///Sets or returns whether shuffle is on or off.
		///</summary>
		public Boolean Shuffle
		{
			set
			{
				AddExecutionStep(new ExecutionStep("set_Shuffle", value));
				shuffle_ = value;
			}
            
			get
			{
				AddExecutionStep(new ExecutionStep("get_Shuffle", shuffle_));
				return shuffle_;
			}
		}

        
		///<summary>
		///Returns the total time of the playlist in seconds.
		///</summary>
		public Int32 Duration
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Duration", duration_));
				return duration_;
			}
			set
			{
				duration_ = value;
			}
		}

        
		///<summary>
		///Returns the parent source of the playlist.
		///</summary>
		public IITSource Source
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Source", source_));
				return source_;
			}
			set
			{
				source_ = value;
			}
		}
        
		///<summary>
		///Returns the kind of playlist.
		///</summary>
		public iTunesLib.ITPlaylistKind Kind
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Kind", kind_));
				return kind_;
			}
			set
			{
				kind_ = value;
			}
		}

        
		///<summary>
		///Returns the unique database ID.
		///</summary>
		public Int32 TrackDatabaseID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_TrackDatabaseID", trackDatabaseID_));
				return trackDatabaseID_;
			}
			set
			{
				trackDatabaseID_ = value;
			}
		}

        
		///<summary>
		///Returns the iTunes track.
		///</summary>
		public Int32 trackID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_trackID", trackID_));
				return trackID_;
			}
			set
			{
				trackID_ = value;
			}
		}

        
		///<summary>
		///Returns the iTunes playlist.
		///</summary>
		public Int32 playlistID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_playlistID", playlistID_));
				return playlistID_;
			}
			set
			{
				playlistID_ = value;
			}
		}

        
		///<summary>
		///Returns the iTunes source.
		///</summary>
		public Int32 sourceID
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_sourceID", sourceID_));
				return sourceID_;
			}
			set
			{
				sourceID_ = value;
			}
		}

        
		///<summary>
		///Returns the index of the object in internal application order.
		///</summary>
		public Int32 Index
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Index", index_));
				return index_;
			}
			set
			{
				index_ = value;
			}
		}
        
		///<summary>
		///Sets or returns the name of the playlist.
		///</summary>
		public String Name
		{
			set
			{
				AddExecutionStep(new ExecutionStep("set_Name", value));
				name_ = value;
			}
            
			get
			{
				AddExecutionStep(new ExecutionStep("get_Name", name_));
				return name_;
			}
		}

        
		#endregion
        
		#region private fields
        
		private iTunesLib.IITTrackCollection tracks_;
        
		private bool visible_;
        
		private String time_;
        
		private iTunesLib.ITPlaylistRepeatMode songRepeat_;
        
		private double size_;
        
		private bool shuffle_;
        
		private Int32 duration_;
        
		private IITSource source_;
        
		private iTunesLib.ITPlaylistKind kind_;
        
		private Int32 trackDatabaseID_;
        
		private Int32 trackID_;
        
		private Int32 playlistID_;
        
		private Int32 sourceID_;
        
		private Int32 index_;
        
		private String name_;
        
	
		// Variable holding callback for method GetITObjectIDs
		private GetITObjectIDsDelegate getITObjectIDsCallBack_ = null;

		// Variable holding callback for method Delete
		private DeleteDelegate deleteCallBack_ = null;

		// Variable holding callback for method PlayFirstTrack
		private PlayFirstTrackDelegate playFirstTrackCallBack_ = null;

		// Variable holding callback for method Print
		private PrintDelegate printCallBack_ = null;

		// Variable holding callback for method Search
		private SearchDelegate searchCallBack_ = null;
        
		#endregion
	}
}
