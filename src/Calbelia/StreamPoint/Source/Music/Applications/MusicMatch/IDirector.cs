using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// The command channel to a running Musicmatch: commands go out through its remote object,
	/// answers and player notifications come back as window messages. Register before use.
	/// </summary>
	public interface IDirector : IDisposable
	{
		void Register();
		void Post(int cmd);
		void Post(int cmd, string data);
		void Send(int cmd, string data, int timeout);
		string Get(int cmd, int timeout);
		string Get(int cmd, string data, int timeout);
		event EventHandler Playing;
		event StreamingEventHandler Streaming;
		event EventHandler Paused;
		event EventHandler Stopped;
		event EventHandler Finished;
		event ErrorEventHandler Error;
		event EventHandler Launched;
		event EventHandler Closed;
	}
}
