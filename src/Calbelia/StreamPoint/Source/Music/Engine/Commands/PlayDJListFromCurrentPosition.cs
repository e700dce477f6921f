/*
 * Resumes the list at whatever position the sequencer already holds, without moving it, by calling
 * the inherited PlayDJListFromCurrentPositionWhenDJListNotDisplayed. It takes no parameters and no
 * lock of its own, unlike PlayDJList, which rewinds to the first track first.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	public class PlayDJListFromCurrentPosition : MusicCommand, IRoutedCommand
	{        
        public PlayDJListFromCurrentPosition(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            // Next and Previous call the same helper after they move the position.
            PlayDJListFromCurrentPositionWhenDJListNotDisplayed();

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(PlayDJListFromCurrentPosition).FullName;
	}
}
