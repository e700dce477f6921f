/*
 * Stands in for an iTunes track in tests. Each action call and most property accesses are recorded
 * as an ExecutionStep through the inherited AddExecutionStep, so a test can check which members
 * the code under test touched and in what order. Track data lives in plain fields that the test
 * fills through the setters. Each of the four action methods can be given a delegate through a
 * write-only property, and that delegate runs after the step is recorded. Without a delegate, an
 * action only records its step.
 */
using System;
using Calbelia.Testing;
using iTunesLib;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	public class MockITTrack : AbstractMock, IITTrack
	{
		#region Attributes

		/// <summary>
		/// These fields back the properties one to one. Until they are set, the ints are 0, the
		/// strings and interface fields are null, and the DateTime fields hold default(DateTime).
		/// </summary>
		IITArtworkCollection m_artwork;
		int m_year;
		int m_volumeAdjustment;
		int m_trackNumber;
		int m_trackCount;
		string m_time;
		int m_start;
		int m_size;
		int m_sampleRate;
		int m_rating;
		int m_playOrderIndex;
		DateTime m_playedDate;
		int m_playedCount;
		DateTime m_modificationDate;
		string m_kindAsString;
		string m_grouping;
		string m_genre;
		int m_finish;
		string m_eQ;
		bool m_enabled;
		int m_duration;
		int m_discNumber;
		int m_discCount;
		DateTime m_dateAdded;
		string m_composer;
		bool m_compilation;
		string m_comment;
		int m_bPM;
		int m_bitRate;
		string m_artist;
		string m_album;
		IITPlaylist m_playlist;
		ITTrackKind m_kind;
		int m_trackDatabaseID;
		int m_trackID;
		int m_playlistID;
		int m_sourceID;
		int m_index;
		string m_name;

		#endregion

		#region Callbacks Definitions

		/// <summary>
		/// Lets a test supply the four IDs that GetITObjectIDs hands back; if no delegate is set,
		/// all four come back as 0.
		/// </summary>
		public delegate void GetITObjectIDsDelegate(out int sourceID, out int playlistID, out int trackID, out int databaseID);
		GetITObjectIDsDelegate m_getITObjectIDsCallBack = null;

		public delegate void DeleteDelegate();
		DeleteDelegate m_deleteCallBack = null;

		public delegate void PlayDelegate();
		PlayDelegate m_playCallBack = null;

		public delegate IITArtwork AddArtworkFromFileDelegate(string filePath);
		AddArtworkFromFileDelegate m_addArtworkFromFileCallBack = null;

		#endregion

		public MockITTrack()
			: base()
		{	}

		#region Methods

		/// <summary>
		/// This property is write-only, so the callback can be installed but not read back through
		/// it.
		/// </summary>
		public GetITObjectIDsDelegate getITObjectIDsCallBack
		{ set { this.m_getITObjectIDsCallBack = value; } }

		public void GetITObjectIDs(out int sourceID, out int playlistID, out int trackID, out int databaseID)
		{
			// The out parameters must be assigned before the method returns, and zero is what the
			// caller gets when no callback is set. These zeros are also the values written into
			// the recorded step, so the step always shows four zeros, even when the callback later
			// replaces them.
			sourceID = 0;
			playlistID = 0;
			trackID = 0;
			databaseID = 0;

			AddExecutionStep(new ExecutionStep("GetITObjectIDs", sourceID, playlistID, trackID, databaseID));

			// The callback runs after the step is recorded, so its outputs reach the caller but
			// never appear in the log.
			if ( m_getITObjectIDsCallBack != null )
			{ m_getITObjectIDsCallBack(out sourceID, out playlistID, out trackID, out databaseID); }
		}

		public DeleteDelegate deleteCallBack
		{ set { this.m_deleteCallBack = value; } }
		
		public void Delete()
		{
			// The step is recorded before the callback runs, so it is in the log even if the
			// callback throws.
			AddExecutionStep(new ExecutionStep("Delete"));

			if ( m_deleteCallBack != null )
			{ m_deleteCallBack(); }

		}

		public PlayDelegate playCallBack
		{ set { this.m_playCallBack = value; } }
		
		public void Play()
		{
			AddExecutionStep(new ExecutionStep("Play"));
		
			if ( m_playCallBack != null )
			{ m_playCallBack(); }
		}

		public AddArtworkFromFileDelegate addArtworkFromFileCallBack
		{ set { this.m_addArtworkFromFileCallBack = value; } }

		public IITArtwork AddArtworkFromFile(string filePath)
		{
			AddExecutionStep(new ExecutionStep("AddArtworkFromFile", filePath));

			// The callback sees the path, but its return value is not passed on. The method
			// returns null in every case, so code under test gets no artwork object from this
			// mock.
			if ( m_addArtworkFromFileCallBack != null )
			{ m_addArtworkFromFileCallBack(filePath); }

			return null;
		}

		#endregion


		#region Properties

		/// <summary>
		/// Properties come in two shapes. Those with a plain setter, like this one, let a test seed
		/// a value without adding a step, and only their reads are recorded as get_ steps. Those
		/// whose setter also records, such as Year below, log set_ steps that carry the new value.
		/// Seeding those in test setup therefore adds steps to the recorded sequence before the
		/// code under test runs.
		/// </summary>
		public IITArtworkCollection Artwork
		{
			// Every read adds a step, so a test that reads values back itself also lengthens the
			// log.
			get	{ AddExecutionStep(new ExecutionStep("get_Artwork")); return this.m_artwork;}
			set	{ this.m_artwork = value;}
		}

		public int Year
		{
			// The step is recorded before the value is stored, and it carries the value being
			// written.
			set	{ AddExecutionStep(new ExecutionStep("set_Year", value));	this.m_year = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Year")); return this.m_year;}
		}

		public int VolumeAdjustment
		{
			set	{ AddExecutionStep(new ExecutionStep("set_VolumeAdjustment", value));	this.m_volumeAdjustment = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_VolumeAdjustment")); return this.m_volumeAdjustment;}
		}

		public int TrackNumber
		{
			set	{ AddExecutionStep(new ExecutionStep("set_TrackNumber", value));	this.m_trackNumber = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_TrackNumber")); return this.m_trackNumber;}
		}

		public int TrackCount
		{
			set	{ AddExecutionStep(new ExecutionStep("set_TrackCount", value)); this.m_trackCount = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_TrackCount")); return this.m_trackCount;}
		}

		public string Time
		{
			get	{ AddExecutionStep(new ExecutionStep("get_Time")); return this.m_time;}
			set	{ this.m_time = value;}
		}

		public int Start
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Start", value)); this.m_start = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Start")); return this.m_start;}
		}

		public int Size
		{
			get	{ AddExecutionStep(new ExecutionStep("get_Size")); return this.m_size;}
			set	{ this.m_size = value;}
		}

		public int SampleRate
		{
			get	{ AddExecutionStep(new ExecutionStep("get_SampleRate")); return this.m_sampleRate;}
			set	{ this.m_sampleRate = value;}
		}

		public int Rating
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Rating", value)); this.m_rating = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Rating")); return this.m_rating;}
		}

		public int PlayOrderIndex
		{
			get{ AddExecutionStep(new ExecutionStep("get_PlayOrderIndex")); return this.m_playOrderIndex;}
			set	{ this.m_playOrderIndex = value;}
		}

		/// <summary>
		/// Until set, this holds default(DateTime). The recorded set step carries the DateTime that
		/// was written.
		/// </summary>
		public DateTime PlayedDate
		{
			set	{ AddExecutionStep(new ExecutionStep("set_PlayedDate", value));	this.m_playedDate = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_PlayedDate")); return this.m_playedDate;}
		}

		public int PlayedCount
		{
			set	{ AddExecutionStep(new ExecutionStep("set_PlayedCount", value)); this.m_playedCount = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_PlayedCount")); return this.m_playedCount;}
		}

		public DateTime ModificationDate
		{
			get	{ AddExecutionStep(new ExecutionStep("get_ModificationDate")); return this.m_modificationDate;}
			set	{ this.m_modificationDate = value;}
		}

		public string KindAsString
		{
			get	{ AddExecutionStep(new ExecutionStep("get_KindAsString")); return this.m_kindAsString;}
			set	{ this.m_kindAsString = value;}
		}

		public string Grouping
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Grouping", value));	this.m_grouping = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Grouping")); return this.m_grouping;}
		}

		public string Genre
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Genre", value));	this.m_genre = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Genre")); return this.m_genre;}
		}

		public int Finish
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Finish", value));	this.m_finish = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Finish")); return this.m_finish;}
		}

		public string EQ
		{
			set	{ AddExecutionStep(new ExecutionStep("set_EQ", value));	this.m_eQ = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_EQ")); return this.m_eQ;}
		}

		public bool Enabled
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Enabled", value)); this.m_enabled = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Enabled")); return this.m_enabled;}
		}

		public int Duration
		{
			get	{ AddExecutionStep(new ExecutionStep("get_Duration")); return this.m_duration;}
			set	{ this.m_duration = value;}
		}

		public int DiscNumber
		{
			set	{ AddExecutionStep(new ExecutionStep("set_DiscNumber", value));	this.m_discNumber = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_DiscNumber")); return this.m_discNumber;}
		}

		public int DiscCount
		{
			set	{ AddExecutionStep(new ExecutionStep("set_DiscCount", value));	this.m_discCount = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_DiscCount")); return this.m_discCount;}
		}

		public DateTime DateAdded
		{
			get	{ AddExecutionStep(new ExecutionStep("get_DateAdded")); return this.m_dateAdded;}
			set	{ this.m_dateAdded = value;}
		}

		public string Composer
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Composer", value)); this.m_composer = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Composer")); return this.m_composer;}
		}

		public bool Compilation
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Compilation", value)); this.m_compilation = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Compilation")); return this.m_compilation;}
		}

		public string Comment
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Comment", value)); this.m_comment = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Comment")); return this.m_comment;}
		}

		public int BPM
		{
			set	{ AddExecutionStep(new ExecutionStep("set_BPM", value));	this.m_bPM = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_BPM")); return this.m_bPM;}
		}

		public int BitRate
		{
			get	{ AddExecutionStep(new ExecutionStep("get_BitRate")); return this.m_bitRate;}
			set	{ this.m_bitRate = value;}
		}

		public string Artist
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Artist", value));	this.m_artist = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Artist")); return this.m_artist;}
		}

		public string Album
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Album", value));	this.m_album = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Album")); return this.m_album;}
		}

		public IITPlaylist Playlist
		{
			get	{ AddExecutionStep(new ExecutionStep("get_Playlist")); return this.m_playlist;}
			set	{ this.m_playlist = value;}
		}

		public ITTrackKind Kind
		{
			get	{ AddExecutionStep(new ExecutionStep("get_Kind")); return this.m_kind;}
			set	{ this.m_kind = value;}
		}

		public int TrackDatabaseID
		{
			get	{ AddExecutionStep(new ExecutionStep("get_TrackDatabaseID")); return this.m_trackDatabaseID;}
			set	{ this.m_trackDatabaseID = value;}
		}

		/// <summary>
		/// These lower-case ID properties are independent of GetITObjectIDs. Setting them does not
		/// change what that method returns, which comes only from its callback or is zero.
		/// </summary>
		public int trackID
		{
			get	{ AddExecutionStep(new ExecutionStep("get_trackID")); return this.m_trackID;}
			set	{ this.m_trackID = value;}
		}

		public int playlistID
		{
			get	{ AddExecutionStep(new ExecutionStep("get_playlistID")); return this.m_playlistID;}
			set	{ this.m_playlistID = value;}
		}

		public int sourceID
		{
			get	{ AddExecutionStep(new ExecutionStep("get_sourceID")); return this.m_sourceID;}
			set	{ this.m_sourceID = value;}
		}

		/// <summary>
		/// The value is stored as given; nothing here links it to a position in
		/// MockITTrackCollection.
		/// </summary>
		public int Index
		{
			get	{ AddExecutionStep(new ExecutionStep("get_Index")); return this.m_index;}
			set	{ this.m_index = value;}
		}

		/// <summary>
		/// Both set and get are recorded, so a rename shows up as a set_Name step carrying the new
		/// string.
		/// </summary>
		public string Name
		{
			set	{ AddExecutionStep(new ExecutionStep("set_Name", value));	this.m_name = value;}
			get	{ AddExecutionStep(new ExecutionStep("get_Name")); return this.m_name;}
		}

		#endregion
	}
}
