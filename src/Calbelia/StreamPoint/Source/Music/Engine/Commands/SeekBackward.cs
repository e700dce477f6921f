/*
 * Handles the backward seek command by calling the sequencer's SeekBackward while holding its
 * SyncRoot lock. It reads no parameters and, unlike the list-replacing commands, triggers no DJ
 * list refresh or play step.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class SeekBackward : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (SeekBackward).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public SeekBackward (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier)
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
				// Holding SyncRoot keeps the seek from interleaving with commands that clear or
				// refill the sequencer.
				m_sequencer.SeekBackward ();
			}

			Log.MethodExit ();
		}
	}
}
