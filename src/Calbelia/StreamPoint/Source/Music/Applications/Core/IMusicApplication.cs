using System;
using System.Collections;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	#region Enumerations
	/// <summary>
	/// None is the last member and marks the absence of an application.
	/// </summary>
	public enum MusicApplicationIds
	{
		WMP,
		iTunes,
		MusicMatch,
		FileSystem,
		DirectX,
		Rhapsody,
		General, Memory, Radio, WindowsMediaPlayer, YahooMusicEngine, Tapper, Ksmedia1,
		None,
		Winamp
	}
	#endregion
	
	#region Interfaces	
	public interface IMusicApplication : IDisposable
	{
		MusicApplicationIds Id { get; }
		
		string Name { get; }
		
		bool Available { get; }
		
		Version Version { get; }
		
		IMusicPlayer Player { get; }
		
		IMusicLibrary Library { get; }
	}
	
	public interface IMusicApplicationCollection : IEnumerable
	{
		// Returns a collection containing only available applications
		IMusicApplicationCollection AvailableApplications { get; }
		
		// Returns an IEnumerable containing only libraries, sorted with AggregationOrder
		IEnumerable SortedByLibraryAggregationOrder { get; }
		
		// Returns an IEnumerable containing only players, sorted with their priority
		IEnumerable SortedByPlayerPriority { get; }
		
		#region Operations
		/// <summary>
		/// The string-key overload sits beside the enum key. How the string maps to an id is left
		/// to each implementation.
		/// </summary>
		void Add(string key, IMusicApplication musicApplication);
		void Add(MusicApplicationIds key, IMusicApplication musicApplication);
		void Remove(MusicApplicationIds key);
			
		Int32 Count { get; }
		void Clear();

		/// <summary>
		/// The collection is keyed by application id, so each id holds at most one application.
		/// </summary>
		IMusicApplication this[MusicApplicationIds key] { get; }
		#endregion
		
		// Returns a collection of players
		IMusicPlayerCollection Players { get; }
		
		// Returns a collection of libraries
		IMusicLibraryCollection Libraries { get; }
		
		// Returns a collection of automatic libraries
		IMusicLibraryCollection AutomaticLibraries { get; }
	}
	#endregion
}
