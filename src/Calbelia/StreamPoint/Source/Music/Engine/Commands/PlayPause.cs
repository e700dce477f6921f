/*
 * Toggles between playing and paused for whatever the sequencer holds, track or radio, then
 * updates the display for the resulting state. The Pause call and the status checks after it run
 * under one SyncRoot lock, so the status read is the one Pause produced.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class PlayPause : MusicCommand, IRoutedCommand
	{
        public PlayPause(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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
            
            lock (m_sequencer.SyncRoot)
            {               
                m_sequencer.Pause();

                // Track is tested before radio for each status, so a track wins if both are set;
                // with neither set, no display update runs.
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
                else if ((m_sequencer.Status == Status.Stopped || m_sequencer.Status == Status.Paused)
                        && m_sequencer.CurrentRadio != null)
                {
                    RadioPaused();
                }
            }
            Log.MethodExit();
        }

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(PlayPause).FullName;
    }
}
