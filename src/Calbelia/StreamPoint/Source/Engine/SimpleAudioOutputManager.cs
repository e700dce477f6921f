/*
 * Works to keep a single audio output enabled and tracks it as the preferred output, whose sink
 * and mixer are used for playback. It listens to the shared AudioOutputs list: on an addition it
 * decides whether the new output replaces the current one, on a removal it enables a fallback if
 * nothing is left enabled, and it passes each notification on to its own subscribers. Change is
 * the explicit switch path; it disables every output, enables the chosen one and, for a gateway,
 * links its Bluetooth slave device to the master. Play and Stop do nothing here.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.Source.Engine.DataProviders;

    /// <summary>
    /// Switches the system audio to a single selected output device.
    /// </summary>
    public class SimpleAudioOutputManager : Disposable, IAudioOutputManager
    {
        static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Null until the first output is added or Change succeeds; AudioSink and Mixer read it
        /// without a null check.
        /// </summary>
        private IAudioOutputModifier m_preferredAudioOutput;
        private AudioOutputs m_audioOutputs;
        /// <summary>
        /// True when the first output added was disabled and had to be enabled to become preferred;
        /// a later enabled output then takes its place.
        /// </summary>
        private bool m_preferedForced;

        public event AudioOutputChangedDelegate AudioOutputChanged;

        public SimpleAudioOutputManager(AudioOutputs audioOutputs)
        {
            m_audioOutputs = audioOutputs;
            m_audioOutputs.AudioOutputChanged += new AudioOutputChangedDelegate(this.OnAudioOutputChanged);
        }

        protected override void Dispose(bool disposing)
        {
        }

        public IAudioSink AudioSink
        {
            get
            {
                return m_preferredAudioOutput.AudioSink;
            }
        }

        public Calbelia.StreamPoint.IO.IMixer Mixer
        {
            get
            {
                // The device must implement IMixable, or this explicit cast throws
                // InvalidCastException.
                return ((Calbelia.StreamPoint.IO.IMixable)m_preferredAudioOutput.Device).Mixer;
            }
        }

        public void Play()
        {

        }

        public void Stop()
        {

        }

        /// <summary>
        /// When no output is enabled, a gateway is chosen first, otherwise the first in the list;
        /// with an empty list nothing is changed and null is returned. Change takes the same lock
        /// from inside this one, which works because a monitor is re-entrant for the same thread.
        /// </summary>
        private IAudioOutput ForceOneOutputSelected()
        {
            IAudioOutput returnValue;

            lock (this)
            {
                returnValue = null;

                // if nothing is enabled, enable the gateway or the first output we find.
                if (NumberOfOutputSelected() == 0)
                {
                    foreach (IAudioOutput output in m_audioOutputs)
                    {
                        if (output.IsGateway)
                        {
                            returnValue = output;
                            Change(returnValue, true);
                            break;
                        }
                    }

                    if (returnValue == null && m_audioOutputs.Count > 0)
                    {
                        returnValue = m_audioOutputs[0];
                        Change(returnValue, true);
                    }
                }
            }

            return returnValue;
        }
        
        private int NumberOfOutputSelected()
        {
            int returnValue;

            lock (this)
            {
                returnValue = 0;

                foreach (IAudioOutput output in m_audioOutputs)
                {
                    if (output.Enabled)
                    {
                        returnValue++;
                    }
                }
            }

            return returnValue;
        }

        public bool SupportMultipleOutputs
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Acts only when the target is currently disabled; an already enabled target gives false
        /// and raises no notification.
        /// </summary>
        public bool Change(IAudioOutput audioOutputToChange, bool enabled)
        {
            bool returnValue = false;

            lock (this)
            {
                if (!audioOutputToChange.Enabled)
                {
                    // disables all outputs
                    foreach (IAudioOutput output in m_audioOutputs)
                    {
                        (output as IAudioOutputModifier).Enabled = false;
                    }

                    // enable the selected output
                    (audioOutputToChange as IAudioOutputModifier).Enabled = true;
                    m_preferredAudioOutput = audioOutputToChange as IAudioOutputModifier;
                    returnValue = true;

					// A DeviceNotAvailableException from linking is only logged; the output stays
					// selected and the method still returns true.
					try
                    {
                        if (audioOutputToChange.IsGateway)
                        {
                            Log.LogInfo("Establishing Link");
                            // Establish link when switch to Gateway
                            (audioOutputToChange.Device as Calbelia.StreamPoint.IO.IBluetoothSlave).Master.Link(audioOutputToChange.Device as Calbelia.StreamPoint.IO.IBluetoothSlave);
                        }
                    }
                    catch (Calbelia.IO.DeviceNotAvailableException e)
                    {
                        Log.Warning(e);
                    }
                }
            }

            // Raised outside this method's lock, after the selection has been fully updated.
            if (returnValue)
            {
                RaiseAudioOutputChanged(audioOutputToChange, AudioOutputChangeFlag.Changed);
            }

            return returnValue;
        }

        /// <summary>
        /// Example of additions: A (disabled) then B (enabled, not a gateway). A becomes preferred,
        /// is enabled and marked forced; B then replaces it, A is disabled and the flag clears. Had
        /// A already been enabled, B would instead be disabled unless it is a gateway.
        /// </summary>
        private void OnAudioOutputChanged(IAudioOutput output, AudioOutputChangeFlag changeFlag)
        {
            if (changeFlag == AudioOutputChangeFlag.Added)
            {
                if (m_preferredAudioOutput == null)
                {
                    m_preferredAudioOutput = output as IAudioOutputModifier;
                    m_preferedForced = !m_preferredAudioOutput.Enabled;
                    (output as IAudioOutputModifier).Enabled = true;
                }
                else if (output.Enabled)
                {
                    if (m_preferedForced || output.IsGateway)
                    {
                        m_preferredAudioOutput.Enabled = false;
                        m_preferredAudioOutput = output as IAudioOutputModifier;
                        m_preferedForced = false;
                    }
                    else
                    {
                        (output as IAudioOutputModifier).Enabled = false;
                    }
                }
            }

            // The removed output is disabled first so it cannot count as the selected one when a
            // fallback is chosen.
            if (AudioOutputChangeFlag.Removed == changeFlag)
            {
                (output as IAudioOutputModifier).Enabled = false;
                this.ForceOneOutputSelected();
            }

            // Every change kind, including Changed and Renamed, is passed on after the local
            // handling.
            RaiseAudioOutputChanged(output, changeFlag);
        }

        private void RaiseAudioOutputChanged(IAudioOutput audioOutput, AudioOutputChangeFlag changeFlag)
        {
            if (AudioOutputChanged != null)
            {
                AudioOutputChanged(audioOutput, changeFlag);
            }
        }
    }
}
