/*
 * Switches the music component's shuffle mode based on the name of a system handle passed as the
 * first parameter. Unlike the other commands here, it is built with no repository, sequencer or
 * notifier and acts only on the IMusic component given at construction.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{    
    public class ChangeShuffleMode : MusicCommand, IDirectCommand
    {    
        private IMusic m_musicComponent;

        public ChangeShuffleMode(IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, IMusic musicComponent)
            : base (promptProvider, mediaRemoteControl, null, null, null, false)
        {
            m_musicComponent = musicComponent;
        }

        public override string Id
        {
            get {return CommandId;}
        }

        protected override void DoExecute()
		{
            Log.MethodEntry();

            Require.IsTrue(m_parameters.Length > 0);

            ISystemHandle systemHandle = m_parameters[0] as ISystemHandle;
			string handleName = systemHandle.Name;

			// Only the exact, case-sensitive name ArtistVarietyShuffleMode turns the flag on; any
			// other name turns it off.
			m_musicComponent.ShuffleMaximizeArtistVariety = (handleName == "ArtistVarietyShuffleMode");

            Log.MethodExit();
		}

        [NonSerialized]
        private static Log Log = new Log();
        public static readonly string CommandId = typeof(ChangeShuffleMode).FullName;
    }
}
