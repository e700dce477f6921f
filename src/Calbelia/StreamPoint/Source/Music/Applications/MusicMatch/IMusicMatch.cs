using System;
using DirectorLib;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// Musicmatch Jukebox: its library, and its player driven by numbered commands (Commands,
	/// Queries). Post does not wait; Send and Get wait up to the timeout for the program's answer.
	/// </summary>
	public interface IMusicMatch : IApplication
	{
		ITracks Tracks { get; }
		IPlaylists Playlists { get; }
		void Post(int command);
		void Post(int command, string data);
		void Send(int command, string data, int timeout);
		string Get(int command, int timeout);
		string Get(int command, string data, int timeout);
		event ErrorEventHandler Error;
		event EventHandler Finished;
		event StreamingEventHandler Streaming;
		event EventHandler Playing;
		event EventHandler Paused;
		event EventHandler Stopped;
	}
}
