/*
 * Stops the sequencer under its SyncRoot lock and, when no radio is current, runs the base class's
 * track-stopped handling. Radio playback returns early, so TrackStopped only follows the stop of a
 * track.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class Stop : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (Stop).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public Stop (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, false)
		{
		}

		public override string Id {
			get { return CommandId; }
		}

		protected override void DoExecute ()
		{
			Log.MethodEntry ();

			lock (m_sequencer.SyncRoot) {
				m_sequencer.Stop ();
			}

			// Radio playback skips TrackStopped; MethodExit is logged on both paths.
			if (m_sequencer.CurrentRadio != null) {
				Log.MethodExit ();
				return;
			}

			TrackStopped ();

			Log.MethodExit ();
		}
	}
}
