/*
 * Appends the tracks that a Query parameter selects to the sequencer's list. It then redraws the
 * list, marks the current track, and refreshes the status bar text while playing. The fetch, the
 * append and the refresh all run under the sequencer's SyncRoot lock, so the redrawn list matches
 * the sequencer's tracks.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class AppendCollectionToDJList : MusicCommand, IRoutedCommand
    {        
        public AppendCollectionToDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            Query query = m_parameters[0] as Query;

            IMusicTrackCollection tracks;
		    lock (m_sequencer.SyncRoot)
            {
                tracks = DataProviders.MusicDataProvider.GetMusicTracks(m_repository, query);

                m_sequencer.Append(tracks);

                // The whole sequencer list is redrawn, not just the appended tracks, so earlier
                // entries stay in view.
                RefreshDJList(m_sequencer.Tracks);

                MarkCurrentTrackInDJList();

                if (m_sequencer.Status == Status.Playing)
                {
                    UpdateStatusBarText();
                }
            }

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        /// <summary>
        /// Id returns this full type name, so moving or renaming the class changes the command id.
        /// </summary>
        public static readonly string CommandId = typeof(AppendCollectionToDJList).FullName;
    }
}
