/*
 * Shuffles the tracks already in the sequencer and restarts playback from the first track of the
 * new order. DoExecute first returns the sequencer to its start and checks that there is a track
 * to play. Only then does it shuffle, reposition and refresh the DJ list, all under SyncRoot.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ShuffleDJListAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ShuffleDJListAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		private IMusic m_music;

		public ShuffleDJListAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier, IMusic music)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, false)
		{
			Require.IsNotNull (music);

			m_music = music;
		}

		public override string Id {
			get { return CommandId; }
		}

		protected override void DoExecute ()
		{
			Log.MethodEntry ();

			lock (m_sequencer.SyncRoot) {
				if (m_sequencer.CurrentRadio != null)
					UpdatePlayStatus (Status.Stopped);
				m_sequencer.Stop ();
				m_sequencer.Home ();
				m_sequencer.Next ();

				// With no NextTrack after Home and Next, the method returns before shuffling or
				// playing.
				if (m_sequencer.NextTrack == null) {
					return;
				}

				m_sequencer.Shuffle (m_music.ShuffleMaximizeArtistVariety);
				// Stop and Next run again because Shuffle changed the order, so the position lands
				// on the new first track.
				m_sequencer.Stop ();
				m_sequencer.Next ();
				RefreshDJList (m_sequencer.Tracks);
			}

			PlayDJListFromCurrentPosition ();

			Log.MethodExit ();
		}
	}
}
