/*
 * Replaces the sequencer's DJ list with the tracks a query selects and starts playing from the
 * first one. DoExecute clears, refills and repositions the sequencer while holding its SyncRoot
 * lock, then calls the base play step after the lock is released.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ReplaceDJListWithAllTracksAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ReplaceDJListWithAllTracksAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public ReplaceDJListWithAllTracksAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, true)
		{
		}

		public override string Id {
			get { return CommandId; }
		}

		protected override void DoExecute ()
		{
			Log.MethodEntry ();

			// A first parameter that is not a Query becomes null here, which GetMusicTracks
			// rejects through Require.IsNotNull.
			Query query = ((object[])m_parameters)[0] as Query;

			lock (m_sequencer.SyncRoot) {
				m_sequencer.Clear ();
				IMusicTrackCollection newTracks = MusicDataProvider.GetMusicTracks (m_repository, query);
				m_sequencer.Append (newTracks);
				RefreshDJList (newTracks);
				m_sequencer.Stop ();
				// Stop then Next puts the position on the first appended track, the point
				// PlayDJListFromCurrentPosition plays from.
				m_sequencer.Next ();
			}

			PlayDJListFromCurrentPosition ();

			Log.MethodExit ();
		}
	}
}
