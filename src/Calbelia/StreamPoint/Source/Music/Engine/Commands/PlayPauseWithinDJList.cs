/*
 * Acts as a play/pause toggle while the sequencer is playing or paused, and otherwise starts the
 * list from its first track. The toggle path calls Pause, updates the track or radio display for
 * the resulting status under the SyncRoot lock, and returns. The start path clears
 * m_restartAfterPause, stops, rewinds with Home, advances once with Next, and starts playback at
 * that position.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class PlayPauseWithinDJList : MusicCommand, IRoutedCommand
    {        
        public PlayPauseWithinDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
            IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier) 
            : base(promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, false)
        {           
        }

        public override string Id
        {
            get {return CommandId;}
        }

        protected override void DoExecute()
		{
            Log.MethodEntry();

            // Only Playing and Paused take the toggle path; Stopped and any other status fall
            // through to a fresh start.
            if (m_sequencer.Status == Status.Playing || m_sequencer.Status == Status.Paused)
            {
                lock (m_sequencer.SyncRoot)
                {               
                    m_sequencer.Pause();

                    if (m_sequencer.Status == Status.Playing && m_sequencer.CurrentTrack != null)
                    {
                        TrackPlaying();
                    }
                    else if (m_sequencer.Status == Status.Playing && m_sequencer.CurrentRadio != null)
                    {
                        RadioPlaying();
                    }
                    else if (m_sequencer.Status == Status.Paused && m_sequencer.CurrentTrack != null)
                    {
                        TrackPaused();
                    }
                    else if (m_sequencer.Status == Status.Paused && m_sequencer.CurrentRadio != null)
                    {
                        RadioPaused();
                    }
                }

                return;
            }

            m_restartAfterPause = false;

            lock (m_sequencer.SyncRoot)
            {
                // Stop, Home and Next form the same sequence PlayDJList uses to land on the first
                // track.
                m_sequencer.Stop();
                m_sequencer.Home();
                m_sequencer.Next();
            }

            PlayDJListFromCurrentPosition();

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(PlayPauseWithinDJList).FullName;
    }
}
