/*
 * Replaces the sequencer's DJ list with the tracks a query selects, shuffles them and plays from
 * the first. The shuffle mode comes from the injected IMusic settings and is read on each
 * execution. All sequencer changes happen under its SyncRoot lock, and playback starts after that
 * lock is released.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ReplaceDJListWithAllTracksShuffleAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ReplaceDJListWithAllTracksShuffleAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		private IMusic m_music;

		public ReplaceDJListWithAllTracksShuffleAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier, IMusic music)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, true)
		{
			// m_music is read in every DoExecute, so it must be present from construction.
			Require.IsNotNull (music);

			m_music = music;
		}

		public override string Id {
			get { return CommandId; }
		}

		protected override void DoExecute ()
		{
			Log.MethodEntry ();

			Query query = ((object[])m_parameters)[0] as Query;

			lock (m_sequencer.SyncRoot) {
				m_sequencer.Clear ();
				IMusicTrackCollection newTracks = MusicDataProvider.GetMusicTracks (m_repository, query);
				m_sequencer.Append (newTracks);
				m_sequencer.Shuffle (m_music.ShuffleMaximizeArtistVariety);
				// Refreshing from m_sequencer.Tracks shows the list as the sequencer holds it
				// after Shuffle.
				RefreshDJList (m_sequencer.Tracks);
				m_sequencer.Stop ();
				m_sequencer.Next ();
			}

			PlayDJListFromCurrentPosition ();

			Log.MethodExit ();
		}
	}
}
