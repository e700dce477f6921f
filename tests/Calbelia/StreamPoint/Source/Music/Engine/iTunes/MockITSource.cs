using System;
using iTunesLib;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	/// General mock of an iTunesLibrary source
	public class MockITSource : AbstractMock, IMock, IITSource
	{
        
		#region constructors
        
		///Default constructor
		public MockITSource()
		{
		}
        
		#endregion
        
		#region delegates
        
		/// Delegate for method GetITObjectIDs
		public delegate void GetITObjectIDsDelegate(out Int32 sourceID, out Int32 playlistID, out Int32 trackID, out Int32 databaseID);
        
		#endregion
        
		#region public methods
        

		/// Property for the callback for method GetITObjectIDs
		public GetITObjectIDsDelegate GetITObjectIDsCallBack
		{
			// Assigning null restores the all-zero defaults for GetITObjectIDs.
			set
			{
				getITObjectIDsCallBack_ = value;
			}
		}

        
		///<summary>
		///Retrieves the unique source ID, playlist ID, track ID, and database ID of the track.
		///</summary>
		public void GetITObjectIDs(out Int32 sourceID, out Int32 playlistID, out Int32 trackID, out Int32 databaseID)
		{
			sourceID = 0;
			playlistID = 0;
			trackID = 0;
			// Out parameters need values on every path, so zeros are returned when no callback is
			// set.
			databaseID = 0;
            
			if (getITObjectIDsCallBack_ != null)
			{
				// The callback may overwrite the zeros; the log records the final values.
				getITObjectIDsCallBack_(out sourceID, out playlistID, out trackID, out databaseID);
			}
            
			AddExecutionStep(new ExecutionStep("GetITObjectIDs", new object[] { sourceID, playlistID, trackID, databaseID }));
		}
		#endregion
        
		#region public properties
        
		///<summary>
		///Returns the playlists for the source.
		///</summary>
		public iTunesLib.IITPlaylistCollection Playlists
		{
			get
			{
				// The getter logs the collection it returns, and a source whose Playlists was
				// never set returns null.
				AddExecutionStep(new ExecutionStep("get_Playlists", playlists_));
				return playlists_;
			}
			set
			{
				playlists_ = value;
			}
		}

        
		///<summary>
		///Returns the free space on the source (CD or iPod) in bytes.
		///</summary>
		public double FreeSpace
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_FreeSpace", freeSpace_));
				// FreeSpace and Capacity are separate plain values; nothing keeps FreeSpace at or
				// below Capacity.
				return freeSpace_;
			}
			set
			{
				freeSpace_ = value;
			}
		}

        
		///<summary>
		///Returns the capacity of the source (CD or iPod) in bytes.
		///</summary>
		public double Capacity
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Capacity", capacity_));
				return capacity_;
			}
			set
			{
				capacity_ = value;
			}
		}
        
		///<summary>
		///Returns the source kind.
		///</summary>
		public iTunesLib.ITSourceKind Kind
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
		///Sets or returns the name of the object.
		///</summary>
		public String Name
		{
			set
			{
				// Assigning Name logs "set_Name", so naming a source during setup adds an entry
				// before the code under test runs.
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
        
		private iTunesLib.IITPlaylistCollection playlists_;
        
		private double freeSpace_;
        
		private double capacity_;
        
		private iTunesLib.ITSourceKind kind_;
        
		private Int32 trackDatabaseID_;
        
		private Int32 trackID_;
        
		private Int32 playlistID_;
        
		private Int32 sourceID_;
        
		private Int32 index_;
        
		private String name_;
        
	
		// Variable holding callback for method GetITObjectIDs
		private GetITObjectIDsDelegate getITObjectIDsCallBack_ = null;
        
		#endregion
	}
}
