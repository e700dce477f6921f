/*
 * Replaces the whole list with the track that a music handle names and starts playing it. Under
 * the SyncRoot lock it clears the sequencer, fetches the track by key, appends it, stops, and
 * advances once with Next. The list view is refreshed and playback starts after the lock is
 * released.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class ReplaceDJListAndPlay : MusicCommand, IDirectCommand
    {        
        public ReplaceDJListAndPlay(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
            IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier) 
            : base(promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, true)
        {           
        }

        public override string Id
        {
            get {return CommandId;}
        }

        protected override void DoExecute()
		{
            Log.MethodEntry();

            Require.IsTrue(m_parameters.Length > 0);
            Require.IsTrue(m_parameters[0] is IMusicHandle);

            IMusicHandle musicHandle = m_parameters[0] as IMusicHandle;
            int musicKey = musicHandle.Key;

            IMusicTrackCollection tracks; 
            lock (m_sequencer.SyncRoot)
            {
                m_sequencer.Clear();

                // Clear runs before the fetch and append, so the list holds only the matched
                // tracks; for key 42 the query reads Key = '42'.
                tracks = DataProviders.MusicDataProvider.GetMusicTracks(m_repository, new Query(String.Format("Key = '{0}'", musicKey)));

                m_sequencer.Append(tracks);

                m_sequencer.Stop();
                m_sequencer.Next();
            }

            // The fetched collection is passed to the list view, whereas the append commands pass
            // m_sequencer.Tracks.
            RefreshDJList(tracks);
            
            PlayDJListFromCurrentPosition();

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(ReplaceDJListAndPlay).FullName;
    }
}
