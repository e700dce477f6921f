/*
 * Fills the DJ list with the tracks of every playlist matching a query and plays from the first of
 * them. Unlike a plain track query, GetMusicTracksInPlaylists gathers the tracks playlist by
 * playlist and sorts the combined list by the query's sort.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ReplaceDJListWithPlaylistCollectionAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ReplaceDJListWithPlaylistCollectionAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public ReplaceDJListWithPlaylistCollectionAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, true)
		{
		}

		public override string Id {
			get { return CommandId; }
		}

		protected override void DoExecute ()
		{
			Log.MethodEntry ();

			// Only the first element of the parameter array is used; it must be a Query or the
			// null check downstream fails.
			Query query = ((object[])m_parameters)[0] as Query;

			lock (m_sequencer.SyncRoot) {
				m_sequencer.Clear ();
				IMusicTrackCollection newTracks = MusicDataProvider.GetMusicTracksInPlaylists (m_repository, query);
				m_sequencer.Append (newTracks);
				RefreshDJList (newTracks);
				m_sequencer.Stop ();
				m_sequencer.Next ();
			}

			PlayDJListFromCurrentPosition ();

			Log.MethodExit ();
		}
	}
}
