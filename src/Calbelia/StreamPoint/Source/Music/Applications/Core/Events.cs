/*
 * Event argument types and matching delegates for music application notifications. They cover
 * errors with a message and optional exception, file paths, named operations, player/track/radio
 * combinations, and streaming progress. Every argument class is serializable, keeps its values in
 * readonly fields set only by its constructors, and overrides ToString to print its type name with
 * its values for logging.
 */
using System;

using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	#region Delegates
	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
	public delegate void FileEventHandler(object sender, FileEventArgs e);
	public delegate void OperationEventHandler(object sender, OperationEventArgs e);
	public delegate void PlayerEventHandler(object sender, PlayerEventArgs e);
	public delegate void StreamingEventHandler(object sender, StreamingEventArgs e);
	#endregion

	[Serializable]
	public class ErrorEventArgs : EventArgs
	{
		#region Fields
		private readonly string m_message;
		private readonly Exception m_exception;
		#endregion
		
		#region Properties
		public string Message
		{
			get
			{
				return m_message;
			}
		}
		
		public Exception Exception
		{
			get
			{
				return m_exception;
			}
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// Lets subclasses start from an empty message and no exception.
		/// </summary>
		protected ErrorEventArgs() : this(string.Empty, null) {}
		
		public ErrorEventArgs(string message) : this(message, null) {}
		
		public ErrorEventArgs(string message, Exception e)
		{
			m_message = message;
			m_exception = e;
		}
		#endregion
		
		#region String representation
		public override string ToString()
		{
			// string.Format prints a null Exception as empty text and otherwise uses the
			// exception's own ToString, stack trace included.
			return string.Format("[{0}: Message={1}, Exception={2}]", GetType().Name, Message, Exception);
		}
		#endregion
	}
	
	[Serializable]
	public class FileEventArgs : EventArgs
	{
		#region Fields
		private readonly string m_path;
		#endregion
		
		#region Properties
		public string Path
		{
			get
			{
				return m_path;
			}
		}
		#endregion
		
		#region Constructors
		private FileEventArgs() : this(null) {}
		
		public FileEventArgs(string path)
		{
			m_path = path;
		}
		#endregion
		
		#region String representation
		public override string ToString()
		{
			return string.Format("[{0}: Path={1}", GetType().Name, m_path);
		}
		#endregion
	}
	
	[Serializable]
	public class OperationEventArgs : EventArgs
	{
		#region Fields
		private readonly string m_operation;
		#endregion
		
		#region Properties
		public string Operation
		{
			get
			{
				return m_operation;
			}
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// An instance built without arguments reports the operation "Unknown".
		/// </summary>
		private OperationEventArgs() : this("Unknown") {}
		
		public OperationEventArgs(string operation)
		{
			m_operation = operation;
		}
		#endregion
		
		#region String representation
		public override string ToString()
		{
			return string.Format("[{0}: Operation={1}]", GetType().Name, m_operation);
		}
		#endregion
	}
	
	[Serializable]
	public class PlayerEventArgs : EventArgs
	{
		#region Fields
		private readonly IMusicPlayer m_player;
		private readonly IMusicTrack m_track;
		private readonly IRadio m_radio;
		#endregion
		
		#region Properties
		public IMusicPlayer Player
		{
			get
			{
				return m_player;
			}
		}
		
		public IMusicTrack Track
		{
			get
			{
				return m_track;
			}
		}
		
		public IRadio Radio
		{
			get
			{
				return m_radio;
			}
		}
		#endregion
		
		#region Constructors
		private PlayerEventArgs() : this(null, null, null) {}
		
		/// <summary>
		/// A literal null as second argument is ambiguous between this overload and the IRadio one;
		/// cast it, or use the three-argument constructor.
		/// </summary>
		public PlayerEventArgs(IMusicPlayer player, IMusicTrack track) : this(player, track, null) {}

		public PlayerEventArgs(IMusicPlayer player, IRadio radio) : this(player, null, radio) {}
		
		public PlayerEventArgs(IMusicPlayer player, IMusicTrack track, IRadio radio)
		{
			m_player = player;
			m_track = track;
			m_radio = radio;
		}
		#endregion
		
		#region String representation
		public override string ToString()
		{
			// IMusicPlayer derives from IMusicApplicationPart, so this cast holds for any player.
			// Only the player's Id is printed, not the track or radio.
			return string.Format("[{0}: Player={1}]", GetType().Name, ((IMusicApplicationPart) m_player).Id);
		}
		#endregion
	}
	
	[Serializable]
	public class StreamingEventArgs : EventArgs
	{
		#region Fields
		private readonly string m_artist;
		private readonly string m_genre;
		private readonly int m_duration;
		private readonly int m_remainingSeconds;
		#endregion
		
		#region Properties
		public string Artist
		{
			get
			{
				return m_artist;
			}
		}
		
		public string Genre
		{
			get
			{
				return m_genre;
			}
		}
		
		public int Duration
		{
			get
			{
				return m_duration;
			}
		}
		
		public int RemainingSeconds
		{
			get
			{
				return m_remainingSeconds;
			}
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// Leaves every field at its default: null strings and zero numbers.
		/// </summary>
		private StreamingEventArgs() {}
		
		/// <summary>
		/// Leaves artist and genre null and sets duration to -1, so only the remaining time is
		/// meaningful.
		/// </summary>
		public StreamingEventArgs(int remainingSeconds) : this(null, null, -1, remainingSeconds) {}
		
		public StreamingEventArgs(string artist, string genre, int duration, int remainingSeconds)
		{
			m_artist = artist;
			m_genre = genre;
			m_duration = duration;
			m_remainingSeconds = remainingSeconds;
		}
		#endregion
		
		#region String representation
		public override string ToString()
		{
			return string.Format("[{0}: Artist={1}, Genre={2}, Duration={3}, RemainingSeconds={4}]", GetType().Name, Artist, Genre, Duration, RemainingSeconds);
		}
		#endregion
	}
}
