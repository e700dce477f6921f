/*
 * Plays an internet radio station chosen by a music handle. The current track's stop handling runs
 * first, then the station is looked up in the repository by the handle's key and handed to
 * PlayInternetRadio. The Dispose override has nothing of its own to release and only forwards to
 * the base inside finally.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class PlayRadio : MusicCommand, IDirectCommand
    {        
        public PlayRadio(IPromptProvider promptProvider,  IMediaRemoteControl mediaRemoteControl,
            IMusicRepository musicRepository, IMusicSequencer sequencer, IStreamingNotifier streamingNotifier) 
            : base(promptProvider, mediaRemoteControl, musicRepository, sequencer, streamingNotifier, false)
        {           
        }

        protected override void Dispose( bool disposing )
		{
			try 
			{                
			}
			finally
			{
				base.Dispose( disposing );
			}
		}

        public override string Id
        {
            get {return CommandId;}
        }

        protected override void DoExecute()
		{
            Log.MethodEntry();

            // At least one parameter is required, and the first must be an IMusicHandle.
            Require.IsTrue(m_parameters.Length > 0);
            Require.IsTrue(m_parameters[0] is IMusicHandle);

            TrackStopped();

            IRadio radio = GetRadio(m_parameters[0] as IMusicHandle);

            PlayInternetRadio(radio);

            Log.MethodExit();
		}

        private IRadio GetRadio(IMusicHandle radioHandle)
        {
            int radioKey = radioHandle.Key; 
            // For key 7 the filter reads Key = '7', with an empty second argument, and the first
            // radio in the result is returned.
            IRadioCollection radios = m_repository.SelectRadios(String.Format("Key = '{0}'", radioKey), "");
            return radios[0];
        }

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(PlayRadio).FullName;
    }
}
