/*
 * Stands in for one track with plain backing fields. Each setter only stores its value. Each
 * getter builds an ExecutionStep named "get_" plus the property name, holding the current value,
 * and passes it to the inherited AddExecutionStep before returning that value. Because setters are
 * not logged, a test can fill in a track first and later check which properties the code under
 * test read. Fields left unset return their type's default.
 */
using System;

using DirectorLib; 
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// This mock class does not implement mock expectations yet. It has been coded manually.
	/// </summary>
	public class MockJBTrack : AbstractMock, CTrack, ITrack
	{
		#region Properties

		/// <summary>
		/// The GUID is stored as text and its format is never checked, so any string or null comes
		/// back exactly as set.
		/// </summary>
		private string guid_;
		public string Guid
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Guid", guid_));
				return guid_;
			}
			set
			{
				guid_ = value;
			}
		}
		
		/// <summary>
		/// Unset string properties such as this one return null and log null.
		/// </summary>
		private string normalizedState_;
		public string NormalizedState
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_NormalizedState", normalizedState_));
				return normalizedState_;
			}
			set
			{
				normalizedState_ = value;
			}
		}
		
		/// <summary>
		/// An unset DateTime field holds DateTime.MinValue, which is both returned and logged.
		/// </summary>
		private DateTime dateAdded_;
		public DateTime DateAdded
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_DateAdded", dateAdded_));
				return dateAdded_;
			}
			set
			{
				dateAdded_ = value;
			}
		}
		
		/// <summary>
		/// The URL properties hold plain text, and nothing checks that the text forms a valid URL.
		/// </summary>
		private string audioFileURL_;
		public string AudioFileURL
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_AudioFileURL", audioFileURL_));
				return audioFileURL_;
			}
			set
			{
				audioFileURL_ = value;
			}
		}
		
		private string albumPurchaseURL_;
		public string AlbumPurchaseURL
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_AlbumPurchaseURL", albumPurchaseURL_));
				return albumPurchaseURL_;
			}
			set
			{
				albumPurchaseURL_ = value;
			}
		}
		
		private string artistWebPageURL_;
		public string ArtistWebPageURL
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_ArtistWebPageURL", artistWebPageURL_));
				return artistWebPageURL_;
			}
			set
			{
				artistWebPageURL_ = value;
			}
		}
		
		/// <summary>
		/// After PlayCount = 3, each read logs ("get_PlayCount", 3) and returns 3, so two reads add
		/// two steps. An unset count reads as 0.
		/// </summary>
		private int playCount_;
		public int PlayCount
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_PlayCount", playCount_));
				return playCount_;
			}
			set
			{
				playCount_ = value;
			}
		}
		
		/// <summary>
		/// Like DateAdded, LastPlayed reads as DateTime.MinValue until set.
		/// </summary>
		private DateTime lastPlayed_;
		public DateTime LastPlayed
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_LastPlayed", lastPlayed_));
				return lastPlayed_;
			}
			set
			{
				lastPlayed_ = value;
			}
		}
		
		private string preference_;
		public string Preference
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Preference", preference_));
				return preference_;
			}
			set
			{
				preference_ = value;
			}
		}
		
		private string situation_;
		public string Situation
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Situation", situation_));
				return situation_;
			}
			set
			{
				situation_ = value;
			}
		}
		
		private string mood_;
		public string Mood
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Mood", mood_));
				return mood_;
			}
			set
			{
				mood_ = value;
			}
		}
		
		private string tempo_;
		public string Tempo
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Tempo", tempo_));
				return tempo_;
			}
			set
			{
				tempo_ = value;
			}
		}
		
		private string genre_;
		public string Genre
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Genre", genre_));
				return genre_;
			}
			set
			{
				genre_ = value;
			}
		}
		
		/// <summary>
		/// Bitrate and SongLength are ints with no range check, so negative or zero values are
		/// stored and returned as given.
		/// </summary>
		private int bitrate_;
		public int Bitrate
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Bitrate", bitrate_));
				return bitrate_;
			}
			set
			{
				bitrate_ = value;
			}
		}
		
		private int songLength_;
		public int SongLength
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_SongLength", songLength_));
				return songLength_;
			}
			set
			{
				songLength_ = value;
			}
		}
		
		/// <summary>
		/// The track number is a string, so non-numeric text is kept exactly as set.
		/// </summary>
		private string trackNumber_;
		public string TrackNumber
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_TrackNumber", trackNumber_));
				return trackNumber_;
			}
			set
			{
				trackNumber_ = value;
			}
		}
		
		private string cDIdentifier_;
		public string CDIdentifier
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_CDIdentifier", cDIdentifier_));
				return cDIdentifier_;
			}
			set
			{
				cDIdentifier_ = value;
			}
		}
		
		/// <summary>
		/// YearRecorded is a short, so assigning from an int needs an explicit cast and values
		/// outside -32768..32767 cannot be stored.
		/// </summary>
		private short yearRecorded_;
		public short YearRecorded
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_YearRecorded", yearRecorded_));
				return yearRecorded_;
			}
			set
			{
				yearRecorded_ = value;
			}
		}
		
		private string artist_;
		public string Artist
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Artist", artist_));
				return artist_;
			}
			set
			{
				artist_ = value;
			}
		}
		
		private string album_;
		public string Album
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Album", album_));
				return album_;
			}
			set
			{
				album_ = value;
			}
		}
		
		/// <summary>
		/// Name, Artist and Album are independent fields, so setting one never changes another.
		/// </summary>
		private string name_;
		public string Name
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Name", name_));
				return name_;
			}
			set
			{
				name_ = value;
			}
		}
		
		private string fileType_;
		public string FileType
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_FileType", fileType_));
				return fileType_;
			}
			set
			{
				fileType_ = value;
			}
		}
		
		private string filePath_;
		public string FilePath
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_FilePath", filePath_));
				return filePath_;
			}
			set
			{
				filePath_ = value;
			}
		}
		
		/// <summary>
		/// HasMetadata reads as false until a test sets it.
		/// </summary>
		private bool hasMetadata_;
		public bool HasMetadata
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_HasMetadata", hasMetadata_));
				return hasMetadata_;
			}
			set
			{
				hasMetadata_ = value;
			}
		}

		#endregion

	}
}
