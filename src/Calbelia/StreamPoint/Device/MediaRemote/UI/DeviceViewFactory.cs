/*
 * Maps a view identifier string to a newly built view for the media remote screens. It hands each
 * view what it needs from the stream point given at construction: the engine's sound controller,
 * the music source, or the remote configuration.
 */
using System;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Core.UI;

using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Engine;


namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
    public class DeviceViewFactory : ViewFactory
    {
        /// <summary>
        /// Being private, this parameterless constructor keeps outside code from building a factory
        /// without a stream point.
        /// </summary>
        private DeviceViewFactory() {}

        ISoundController m_soundController;

        public DeviceViewFactory(IStreamPoint streamPoint) : base (streamPoint)
        {
            // Resolved once per factory. If the "Engine" source is not an IEngine, the as-cast
            // yields null and reading SoundController throws NullReferenceException.
            m_soundController = (streamPoint.Sources["Engine"] as IEngine).SoundController;
        }

        #region ViewFactory Members

        public override ViewBase Make(string viewId)
        {
            switch (viewId)
            {
                case "DongleSetup" :
                    return new DongleSetupView();

                case "MediaRemoteSetup" :
                    return new MediaRemoteSetupView();

                case "ReceiverSetup" :
                    return new ReceiverSetupView(m_soundController);

                case "MediaRemoteSettings":
                    return new MediaRemoteConfigurationView(m_streamPoint.MediaRemoteConfiguration as MediaRemoteDeviceConfiguration);

                case "ReceiversSettings":
                {
                    // Looks the engine up again at call time instead of reusing the cached
                    // m_soundController.
                    ISoundController soundController = (m_streamPoint.Sources["Engine"] as IEngine).SoundController;
                    IMusic           music           = (m_streamPoint.Sources["Music"] as IMusic);

                    return new ReceiversConfigurationView(soundController, music);
                }

                default :
                    // Any identifier not matched exactly above, including one differing only in
                    // case, throws with the identifier as the message.
                    throw new NotSupportedException(viewId);
            }
        }

        #endregion
    }
}
