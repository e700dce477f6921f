/*
 * Loads the tracks matching a query's filter and sort into an emptied sequencer, refreshes the DJ
 * list with them and plays from the start. The sequencer is rebuilt inside its SyncRoot lock, so
 * other code taking that lock never sees a half-built list.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class ReplaceDJListWithCollectionAndPlay : MusicCommand, IRoutedCommand
	{
		public static readonly string CommandId = typeof (ReplaceDJListWithCollectionAndPlay).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public ReplaceDJListWithCollectionAndPlay (IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier)
			: base (promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, true)
		{
		}

		public override string Id {
			get { return CommandId; }
		}

		protected override void DoExecute ()
		{
			Log.MethodEntry ();

			// The Query travels as the first element of an object array; a non-Query value becomes
			// null and fails the null check in GetMusicTracks.
			Query query = ((object[])m_parameters)[0] as Query;

			lock (m_sequencer.SyncRoot) {
				m_sequencer.Clear ();
				IMusicTrackCollection newTracks = MusicDataProvider.GetMusicTracks (m_repository, query);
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
