/*
 * Appends every track in the playlists that a Query parameter selects to the sequencer's list. It
 * then redraws the list from the sequencer, marks the current track, and updates the status bar
 * text if playback is running. All of it runs inside the SyncRoot lock, so no other locked
 * sequencer change can interleave between the append and the redraw.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class AppendPlaylistCollectionToDJList : MusicCommand, IRoutedCommand
    {        
        public AppendPlaylistCollectionToDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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
                // Tracks come from the playlist lookup rather than the direct track lookup that
                // AppendCollectionToDJList uses.
                tracks = DataProviders.MusicDataProvider.GetMusicTracksInPlaylists(m_repository, query);

                m_sequencer.Append(tracks);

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
        /// Id returns this full type name, so the id follows the class's namespace and name.
        /// </summary>
        public static readonly string CommandId = typeof(AppendPlaylistCollectionToDJList).FullName;
    }
}
