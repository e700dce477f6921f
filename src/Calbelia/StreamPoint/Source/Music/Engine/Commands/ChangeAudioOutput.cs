/*
 * Restarts the current playback so that it goes through the newly chosen audio output, and does
 * nothing unless the sequencer is playing or paused. For a radio it stops and replays the last
 * played radio. For a track it stops, plays again, seeks back to a little before the old position,
 * and pauses again if it was paused before. The whole sequence runs under the SyncRoot lock, and
 * m_playingARadio is set to match the branch that ran.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class ChangeAudioOutput : MusicCommand, IRoutedCommand
    {
        public ChangeAudioOutput(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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
            
            lock (m_sequencer.SyncRoot)
            {
                // Any status other than Playing or Paused returns here without touching the
                // sequencer.
                if (m_sequencer.Status != Status.Playing && m_sequencer.Status != Status.Paused)
                {
                    return;
                }

                // Radio is checked before track, so if both were set the radio branch would win.
                if (m_sequencer.CurrentRadio != null)
                {
                    m_playingARadio = true;

                    m_sequencer.Stop();                 
                    m_sequencer.Play(m_sequencer.LastlyPlayedRadio);
                    RadioPlaying();

                    Log.MethodExit();
                    return;
                }

                if (m_sequencer.CurrentTrack != null)
                {
                    m_playingARadio = false;

                    int position = -1;
                    Status previousStatus = Status.Stopped;

                    // Position and status are captured before Stop so they can be restored after
                    // the replay.
                    position = m_sequencer.CurrentPlayerPosition;
                    previousStatus = m_sequencer.Status;

                    m_sequencer.Stop();                            
                    m_sequencer.Play();
					TrackPlaying();                    
                    // Seeks 5 units earlier, clamped at zero: position 12 becomes 7 and position 3
                    // becomes 0.
                    m_sequencer.CurrentPlayerPosition = Math.Max(0, position - 5);

                    // Only a track that was paused before is paused again; a playing track keeps
                    // playing from the new position.
                    if (previousStatus == Status.Paused)
                    {
                        m_sequencer.Pause();        // Freeze the player because we just want to change output.

                        // After Pause the status is read again, and the matching playing or paused
                        // display update runs, so the display follows whatever state Pause left.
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

                    Log.MethodExit();
                    return;
                }
            }
            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(ChangeAudioOutput).FullName;
    }
}
