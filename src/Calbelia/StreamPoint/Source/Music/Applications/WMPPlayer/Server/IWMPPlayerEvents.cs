/*
 * Declares the three notifications a player adaptor raises: playback finished, periodic streaming
 * progress, and media errors. WMPPlayer implements them and WMPPlayerEngine relays them.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Lifetime;
	using Calbelia.Timers;
	using Calbelia.Diagnostics.Log;

	using Calbelia.StreamPoint.Source.Music.Applications.Core;

	public interface IWMPPlayerEvents
	{
		event EventHandler						Finished;
		event StreamingEventHandler				Streaming;
		event ErrorEventHandler					Error;
	}
}
