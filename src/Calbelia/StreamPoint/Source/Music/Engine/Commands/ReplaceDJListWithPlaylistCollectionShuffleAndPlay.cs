/*
 * Fills the DJ list with the tracks of all playlists matching a query, shuffles them and plays
 * from the first. Shuffle then reorders the sorted list the sequencer received, and the refresh,
 * stop and advance follow under the same SyncRoot lock.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ReplaceDJListWithPlaylistCollectionShuffleAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ReplaceDJListWithPlaylistCollectionShuffleAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		private IMusic m_music;

		public ReplaceDJListWithPlaylistCollectionShuffleAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier, IMusic music)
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
				IMusicTrackCollection newTracks = MusicDataProvider.GetMusicTracksInPlaylists (m_repository, query);
				m_sequencer.Append (newTracks);
				// ShuffleMaximizeArtistVariety is read at execution time, so a change to that
				// IMusic setting applies to the next run.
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
