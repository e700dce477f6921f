/*
 * Empties the sequencer's list and then redraws the list view with no tracks. The clear runs under
 * the SyncRoot lock, while the redraw runs after the lock is released and receives null rather
 * than the sequencer's collection.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class ClearDJList : MusicCommand, IRoutedCommand
    {        
        public ClearDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            // Clearing inside the lock keeps it from interleaving with the other commands that
            // append or move under SyncRoot.
            lock (m_sequencer.SyncRoot)
            {
                m_sequencer.Clear();
            }

            RefreshDJList(null);

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(ClearDJList).FullName;
    }
}
