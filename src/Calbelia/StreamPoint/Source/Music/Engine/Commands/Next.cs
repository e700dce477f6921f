/*
 * Advances to the next track in the list and plays it, ignoring the request when a radio is
 * current or the current track is the last one. Its TrackStopped override unmarks the old track
 * and resets the player display only when the last position was the final index. Skip plays the
 * next track, and Retry steps back one position before executing again.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{  
	public class Next : MusicCommand, IRoutedCommand
	{
		public Next(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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
                if (m_sequencer.CurrentRadio != null)   // currently, the user cannot fast forward or
                {                                       // rewind with radio
                    return;
                }

                // With 5 tracks the last index is 4, so at position 4 there is no next track. With
                // an empty list, Count - 1 is -1, so any position of -1 or more returns.
                if (m_sequencer.CurrentPosition >= m_sequencer.Tracks.Count - 1)
                {
                    return;
                }
            }

            // TrackStopped is called before Stop and Next, and outside the lock.
            TrackStopped();

            lock (m_sequencer.SyncRoot)
            {
                m_sequencer.Stop();
                m_sequencer.Next();
            }

            m_playingARadio = false;        // If users has made a search, then the "now playing" label
                                            // will have changed to "radio: xxx"

            PlayDJListFromCurrentPositionWhenDJListNotDisplayed();


            Log.MethodExit();
		}

        protected override void TrackStopped()
        {
            Log.MethodEntry();

            UnmarkPreviousTrackInDJList();
            
            // With 5 tracks, only a LastPosition of 4 resets the status, status text, now-playing
            // view and menus; any other position just unmarks the track.
            if (m_sequencer.LastPosition != m_sequencer.Tracks.Count - 1)
            {
                return;
            }

            UpdatePlayStatus(Status.Stopped);
            UpdateStatusBarText(string.Empty);
    
            CloseCurrentNowPlaying();
    
            ChangeAndDisplayStopPlayingDJListMenus();
            
            Log.MethodExit();
        }

		protected override void Skip()
		{
            Log.MethodEntry();

			PlayNextTrack();

            Log.MethodExit();
		}

		protected override void Retry()
		{
            Log.MethodEntry();

            lock (m_sequencer.SyncRoot)
            {
                // Stepping back one position undoes this command's earlier Next before the command
                // is executed again with the same parameters.
                m_sequencer.Previous();
            }

			base.Execute(m_parameters);

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(Next).FullName;
     }
}
