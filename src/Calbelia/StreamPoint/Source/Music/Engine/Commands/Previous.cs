/*
 * Steps back to the previous track in the list and plays it, ignoring the request when a radio is
 * current or the position is 0 or below. Its TrackStopped override resets the player display only
 * when the last position was 0, and skipping is disabled for a one-track list or at position 0.
 * Skip plays the previous track, and Retry steps forward before executing again.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class Previous : MusicCommand, IRoutedCommand
    {        
        public Previous(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            if (m_sequencer.CurrentRadio != null)   // currently, the user cannot fast forward or
            {                                       // rewind with radio
                return;
            }

            // Positions of 0 or below have no earlier track; with 5 tracks at position 2, the move
            // goes to 1.
            if (m_sequencer.CurrentPosition <= 0)
            {
                return;
            }

            TrackStopped();

            lock (m_sequencer.SyncRoot)
            {
                m_sequencer.Stop();
                m_sequencer.Previous();
            }

            m_playingARadio = false;    // If users has made a search, then the "now playing" label
                                        // will have changed to "radio: xxx"

            PlayDJListFromCurrentPositionWhenDJListNotDisplayed();

            Log.MethodExit();
		}

        protected override void TrackStopped()
        {
            Log.MethodEntry();

            UnmarkPreviousTrackInDJList();

            // Mirrors Next, which resets on the final index; here only a LastPosition of 0 shows
            // the stopped state.
            if (m_sequencer.LastPosition != 0)
            {
                return;
            }

            UpdatePlayStatus(Status.Stopped);
            UpdateStatusBarText(string.Empty);

            CloseCurrentNowPlaying();

            ChangeAndDisplayStopPlayingDJListMenus();

            Log.MethodExit();
        }

        protected override bool SkipDisabled()
        {        
            // For a single track, or at position 0, there is no earlier track to skip back to.
            return (m_sequencer.Tracks.Count == 1 || m_sequencer.CurrentPosition == 0);
        }

        protected override void Skip()
		{
            Log.MethodEntry();

			PlayPreviousTrack();

            Log.MethodExit();
		}

        protected override void Retry()
        {
            Log.MethodEntry();

            lock (m_sequencer.SyncRoot)
            {
                // Stepping forward one position undoes the earlier Previous before the command
                // runs again with the same parameters.
                m_sequencer.Next();
            }

            base.Execute(m_parameters);

            Log.MethodExit();
        }

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(Previous).FullName;
    }
}
