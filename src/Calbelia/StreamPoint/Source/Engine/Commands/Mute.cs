/*
 * An engine command that toggles the sound controller's mute state and then reports the resulting
 * state to the media remote control. Any exception during the toggle is logged and swallowed, so
 * callers never see a failure, and entry and exit are logged in every case.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using System;

namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    public class Mute : EngineCommand, IRoutedCommand, IEngineCommand
    {
        public static readonly string CommandId = typeof(Mute).FullName;

        [NonSerialized]
        private static Log Log = new Log();

        private ISoundController m_soundController;

        public Mute(IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, ISoundController soundController)
            : base(promptProvider, mediaRemoteControl, false)
        {
            m_soundController = soundController;
        }

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
            Log.MethodEntry(GetType());
            try
            {
                bool muteState = m_soundController.Mute;
                // The state is read back after writing rather than reusing the negated value, so
                // the remote shows what the controller actually holds.
                m_soundController.Mute = !muteState;
                MediaRemoteControl.UpdateMuteStatus(m_soundController.Mute);
            }
            catch (Exception error)
            {
                Log.Error(error);
            }
            finally
            {
                Log.MethodEnd(GetType());
            }
        }
    }
}
