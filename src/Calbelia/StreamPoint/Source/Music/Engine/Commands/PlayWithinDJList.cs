/*
 * Jumps to a given index in the list and plays from there. The index comes from the second
 * parameter, which must be an Int32. Stop handling runs first, then the sequencer is stopped and
 * moved under the SyncRoot lock, and playback starts after the lock is released.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class PlayWithinDJList : MusicCommand, IDirectCommand
    {        
        public PlayWithinDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            // Only the second parameter is checked, and the first is never read by this command.
            Require.IsTrue(m_parameters.Length > 1);
            Require.IsTrue(m_parameters[1] is Int32);

            TrackStopped();

            int targetPosition = (Int32) m_parameters[1];

		    lock (m_sequencer.SyncRoot)
            {
                m_sequencer.Stop();
                // The index is passed to MoveTo unchanged; for 3, the list plays from index 3.
                m_sequencer.MoveTo(targetPosition);
            }

            PlayDJListFromCurrentPosition();

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(PlayWithinDJList).FullName;
    }
}
