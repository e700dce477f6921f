/*
 * Handles the forward seek command with a single call to the sequencer's SeekForward made under
 * its SyncRoot lock. No parameters are read and nothing else is updated.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class SeekForward : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (SeekForward).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public SeekForward (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier)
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
				// Locking here orders the seek against list-replacing commands that rebuild the
				// sequencer under the same lock.
				m_sequencer.SeekForward ();
			}

			Log.MethodExit ();
		}
	}
}
