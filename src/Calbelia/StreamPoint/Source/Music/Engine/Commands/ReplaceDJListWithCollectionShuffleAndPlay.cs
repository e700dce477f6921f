/*
 * Replaces the DJ list with a query's tracks in shuffled order and plays from the first shuffled
 * track. Tracks are fetched through MusicDataProvider.GetMusicTracks and appended to the cleared
 * sequencer. They are then shuffled with the IMusic artist-variety setting and shown, all under
 * SyncRoot.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ReplaceDJListWithCollectionShuffleAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ReplaceDJListWithCollectionShuffleAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		private IMusic m_music;

		public ReplaceDJListWithCollectionShuffleAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier, IMusic music)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, true)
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

			Query query = ((object[])m_parameters)[0] as Query;

			lock (m_sequencer.SyncRoot) {
				m_sequencer.Clear ();
				IMusicTrackCollection newTracks = MusicDataProvider.GetMusicTracks (m_repository, query);
				// Append must come before Shuffle, since Shuffle takes no track list and works on
				// what the sequencer already holds.
				m_sequencer.Append (newTracks);
				m_sequencer.Shuffle (m_music.ShuffleMaximizeArtistVariety);
				RefreshDJList (m_sequencer.Tracks);
				// Stop and Next after shuffling place the position on the first track of the new
				// order.
				m_sequencer.Stop ();
				m_sequencer.Next ();
			}

			PlayDJListFromCurrentPosition ();

			Log.MethodExit ();
		}
	}
}
