/*
 * Declares the contract for a player that can play a URL, be paused and stopped, report status,
 * read and set position, level and mute, and stream to a mixer, plus an engine variant that adds
 * events, remoting and exit.
 */
using System.Runtime.CompilerServices;

using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Source.Music.Applications
{
    public interface IWMPPlayer
    {
		int OperationTimeout
		{
			// The timeout is write-only, so callers cannot read it back through this interface.
			set;
		}

		Status Status
		{
			get;
		}

		int CurrentPosition
		{
			get;
			set;
		}

		void Play(string url);

		void Pause();

		void Stop();

		void BeginStop();

		int Level
		{
			get;
			set;
		}

		bool Mute
		{
			get;
			set;
		}

		bool StreamTo(IMixer mixer);
    }

    public interface IWMPPlayerEngine : IEventSender, IRemoteObject, IWMPPlayer
    {
		void Exit();
    }

	public enum WMPPlayerServerEvents
	{
		PlayerBlocked,

		Finished,

		Streaming,

		Error
	}
}
