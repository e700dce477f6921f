/*
 * Appends the single track named by a music handle to the sequencer's list. It then refreshes the
 * list view, the current-track mark and, when playing, the status bar. The handle's integer Key is
 * turned into a query string and passed through the same data provider used for collection
 * appends, all under the SyncRoot lock.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class AppendToDJList : MusicCommand, IDirectCommand
    {        
        public AppendToDJList(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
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

            // Both checks must pass, at least one parameter and a first parameter that is an
            // IMusicHandle, because the as-cast below relies on them.
            Require.IsTrue(m_parameters.Length > 0);
            Require.IsTrue(m_parameters[0] is IMusicHandle);

            IMusicHandle musicHandle = m_parameters[0] as IMusicHandle;
            int musicKey = musicHandle.Key;

            IMusicTrackCollection tracks;
		    lock (m_sequencer.SyncRoot)
            {
                // The key is formatted into the query text; for key 42 the query reads Key = '42'.
                tracks = DataProviders.MusicDataProvider.GetMusicTracks(m_repository, new Query(String.Format("Key = '{0}'", musicKey)));

                m_sequencer.Append(tracks);

                RefreshDJList(m_sequencer.Tracks);

                MarkCurrentTrackInDJList();

                if (m_sequencer.Status == Status.Playing)
                {
                    UpdateStatusBarText();
                }
            }

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(AppendToDJList).FullName;
    }
}
