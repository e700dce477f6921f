/*
 * Contracts for the two parts of a music application, plus collections of each keyed by
 * application id. The library exposes tracks, playlists and radios and can aggregate them. The
 * player is an audio source with volume, process control and playback operations. Aggregation runs
 * under a mode, with separate switches for tracks, playlists and radios and a last-run timestamp.
 * Libraries can be enumerated in aggregation order and players by priority.
 */
using System;
using System.Collections;

using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	#region Enumerations
	public enum AggregationMode
	{
		None,
		Manual,
		Automatic,
		/// <summary>
		/// Each alias shares a value with one of the first three members: OnDemand, Import and
		/// LibraryOnly all equal Manual. A switch therefore cannot have separate cases for aliases,
		/// and ToString cannot tell them apart.
		/// </summary>
		Never = None, OnDemand = Manual, Import = Manual, LibraryOnly = Manual, Synchro = Automatic, Enum = Automatic, Immediate = Automatic
	}
	#endregion
	
	/// <summary>
	/// Listing IDisposable and ICancelable again adds nothing, since IMusicApplicationPart already
	/// brings both.
	/// </summary>
	public interface IMusicLibrary : IMusicApplicationPart, IDisposable, ICancelable
	{
		#region Operations
		IMusicTrackCollection Tracks { get; }
		IMusicPlaylistCollection Playlists { get; }
		IRadioCollection Radios { get; }
		#endregion
				
		// Precedence order
		int AggregationOrder { get; }
		
		#region Aggregation
		void Aggregate();
		bool Aggregating { get; }

		AggregationMode AggregationMode { get; set; }
		AggregationMode UserAggregationMode { get; set; }
	
		DateTime LastAggregatedOn { get; set; }
	
		bool TracksAggregationEnabled { get; set; }
	
		bool PlaylistsAggregationEnabled { get; set; }
	
		bool RadiosAggregationEnabled { get; set; }
		#endregion
	}
	
	/// <summary>
	/// Deriving from IMusicApplicationPart gives every player an Id and a Parent;
	/// PlayerEventArgs.ToString depends on that Id.
	/// </summary>
	public interface IMusicPlayer : IMusicApplicationPart, IDisposable, ICancelable,
									Calbelia.StreamPoint.Source.Engine.IAudioSource,
									Calbelia.StreamPoint.Source.Engine.IVolume
	{
		#region Events
		/// <summary>
		/// Carries StreamingEventArgs; MediaError carries ErrorEventArgs, and Finished and Closed
		/// carry plain EventArgs.
		/// </summary>
		event StreamingEventHandler Streaming;
		event EventHandler Finished;
		event ErrorEventHandler MediaError;
		event EventHandler Closed;
		#endregion
		
		bool UserVisible { get; }
				
		// Private playlist's name
		string PrivatePlaylistName { get; }
		
		// Player's priority
		int DefaultPriority { get; }
		int Priority { get; set; }
		
		// Maximum time in seconds to wait before giving up when dealing with application (i.e. operation of IMusicPlayer interface)
		int OperationTimeout {get; }
		
		#region State
		Status Status { get; }
		bool IsRunning { get; }
		#endregion
		
		#region Process
		void Launch();
		
		bool ExitConditionally();
		
		void Exit();
		#endregion
	
		#region Operations
		void Play(IMusicTrack track);
		void Play(IRadio radio);

		void Pause();

		void Stop();

		void BeginStop();
		
		#region Seek
		void SeekForward();
		void SeekBackward();
		
		int CurrentPosition { get; set; }
		#endregion
		
		#endregion
	}

	public interface IMusicLibraryCollection : IEnumerable
	{
		#region Operations
		// Returns an IEnumerable containing only libraries, sorted with AggregationOrder
		IEnumerable SortedByAggregationOrder { get; }
		
		#region Collection
		IMusicLibrary this[MusicApplicationIds key] { get; }

		int Count { get; }
		
		bool Contains(MusicApplicationIds key);
		
		void Clear();

		void Add(MusicApplicationIds key, IMusicLibrary musicLibrary);
		void Remove(MusicApplicationIds key);
		#endregion
		#endregion
	}
	
	public interface IMusicPlayerCollection : IEnumerable
	{
		#region Operations
		// Returns an IEnumerable containing only players, sorted with their priority
		IEnumerable SortedByPriority { get; }
		
		#region Collection
		IMusicPlayer this[MusicApplicationIds key] { get; }

		int Count { get; }
		
		bool Contains(MusicApplicationIds key);
		
		void Clear();

		void Add(MusicApplicationIds key, IMusicPlayer musicPlayer);
		void Remove(MusicApplicationIds key);
		#endregion
		#endregion
	}
}
