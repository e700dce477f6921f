/*
 * Shows the now-playing view by delegating to the inherited DisplayNowPlaying, with logging around
 * the call. It reads no parameters and, unlike most commands here, takes no SyncRoot lock itself.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class EnterNowPlaying : MusicCommand, IRoutedCommand
    {        
        public EnterNowPlaying(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            // All the display work happens in the inherited method; this command adds only the
            // entry and exit logging.
            DisplayNowPlaying();

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(EnterNowPlaying).FullName;
    }
}
