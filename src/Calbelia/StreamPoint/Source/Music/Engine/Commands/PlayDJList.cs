/*
 * Plays the list from its first track. A current radio has its status set to stopped, then the
 * sequencer is stopped, rewound with Home and advanced once with Next. Playback starts at that
 * position after the lock is released.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class PlayDJList : MusicCommand, IRoutedCommand
	{        
        public PlayDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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
                if (m_sequencer.CurrentRadio != null)
                {
                    UpdatePlayStatus(Status.Stopped);
                }

                m_sequencer.Stop();
                // Home followed by a single Next lands on the first track, so Home sits before the
                // first entry.
                m_sequencer.Home();
                m_sequencer.Next();
            }

            PlayDJListFromCurrentPosition();

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(PlayDJList).FullName;
	}
}
