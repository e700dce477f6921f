/*
 * Presents one volume on a 0 to 16 scale that drives a chain made of the optional source volume
 * followed by the average of every enabled, changeable audio output sink. Refresh rebuilds that
 * chain; it runs on Initialize, when the source volume is set or reset, when the sound controller
 * reports refreshed outputs, and when a subscribed mixer volume or mute control changes value.
 * Calls that fail with ApplicationNotAvailableException drop the source volume, rebuild, and retry
 * once. Mixer changes that flip the mute state are pushed to the registered media remote control.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.IO.Audio;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine.DataProviders;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class GlobalVolume : Disposable, IVolume
	{
		const int MmMixerLineChanged = 0x03D0;
		const int MmMixerControlChanged = 0x03D1;		

		private IVolume m_sourceVolume;
		private ISoundController m_soundController;
        private VolumeChain m_volumeChain;
        private IMediaRemoteControl m_mediaRemoteControl;
        private AudioOutputs m_audioOutputs;

        /// <summary>
        /// Mute state captured at the last Refresh, compared in OnMixerControlValueChanged to
        /// detect a flip.
        /// </summary>
        private bool m_mute;

        public GlobalVolume(ISoundController soundController, AudioOutputs audioOutputs)
        {
            m_soundController = soundController;
            m_audioOutputs = audioOutputs;
        }

		public void Initialize()
		{
            // Refresh comes first so m_volumeChain exists before any event can read it; Level,
            // Mute and CanChange all need it built.
            Refresh();

            EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(StreamPointEngine.Instance.DeviceManager as IEventSender);
			receiver.Subscribe(new EventHandler(OnDeviceManagerSubscribe));

            m_soundController.AudioOutputsRefreshed += new AudioOutputsRefreshedDelegate(OnAudioOutputsRefreshed);
		}

        /// <summary>
        /// Until this is called, mute changes from mixers are not forwarded anywhere.
        /// </summary>
        public void RegisterDevice(IMediaRemoteControl mediaRemoteControl)
        {
            m_mediaRemoteControl = mediaRemoteControl;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                // Removing a new delegate instance works because delegate equality compares target
                // and method.
                m_soundController.AudioOutputsRefreshed -= new AudioOutputsRefreshedDelegate(OnAudioOutputsRefreshed);
			}
		}

		#region IVolume Members

		public int Maximum
		{
			get { return 0x10; }
		}

        public int Level
        {
            get
            {
                lock (this)
                {
                    try
                    {
                        return GetLevel();
                    }
					catch (ApplicationNotAvailableException)
                    {
						// If the associated application quits while loli is runnming, we have to reset
						// sourceVolume, refresh volumes and compute the new global volume.
						ResetSourceVolume();
                        return GetLevel();
					}
                }
            }
            set
            {
                lock (this)
                {
                    // Out-of-range values are ignored without error.
                    if (value <= Maximum && value >= 0)
                    {
                        try
                        {
                            SetLevel(value);
                        }
						catch (ApplicationNotAvailableException)
						{
							// If the associated application quits while loli is runnming, we have to reset
							// sourceVolume, refresh volumes and compute the new global volume.
							ResetSourceVolume();
                            // Only one retry: a second ApplicationNotAvailableException propagates
                            // to the caller.
                            SetLevel(value);
						}
					}
                }
            }
        }

        public bool CanChange
        {
            get
            {
                lock (this)
                {
                    try
                    {
                        return m_volumeChain.CanChange;
                    }
					catch (ApplicationNotAvailableException)
					{
						// If the associated application quits while loli is runnming, we have to reset
						// sourceVolume, refresh volumes and compute the new global volume.
						ResetSourceVolume();
                        return m_volumeChain.CanChange;
					}
                }
            }
        }

        public bool Mute
        {
            get
            {
                lock (this)
                {
                    try
                    {
                        return m_volumeChain.Mute;
                    }
					catch (ApplicationNotAvailableException)
					{
						// If the associated application quits while loli is runnming, we have to reset
						// sourceVolume, refresh volumes and compute the new global volume.
						ResetSourceVolume();
                        return m_volumeChain.Mute;
					}
                }
            }
            set
            {
				try
				{
					m_volumeChain.Mute = value;
				}
				catch (ApplicationNotAvailableException)
				{
					// If the associated application quits while loli is runnming, we have to reset
					// sourceVolume, refresh volumes and compute the new global volume.
					ResetSourceVolume();
					m_volumeChain.Mute = value;
				}
			}
        }

		#endregion

		public string VolumeName
		{
			get { return "GlobalVolume"; }
		}

		public void Refresh()
		{
			lock (this)
			{
                // A fresh chain is built each time rather than edited, so outputs removed or
                // disabled since the last call drop out.
                m_volumeChain = new VolumeChain("m_volumeChain");

				if (m_sourceVolume != null)
				{
					// A source volume that cannot change is left out of the chain entirely.
					if (m_sourceVolume.CanChange)
						m_volumeChain.Add(m_sourceVolume);
				}

				ParallelVolumeAverage OutputsVolumes = new ParallelVolumeAverage("OuputsVolume");
				foreach (IVolume OutputVolume in GetOutputsVolume())
					OutputsVolumes.Add(OutputVolume);
				m_volumeChain.Add(OutputsVolumes);

                m_mute = m_volumeChain.Mute;
			}
		}

		public void SetSourceVolume(IVolume sourceVolume)
		{
			lock (this)
			{
				m_sourceVolume = sourceVolume;
				Refresh();
			}
		}

		public void ResetSourceVolume()
		{
			lock (this)
			{
				m_sourceVolume = null;
				Refresh();
			}
		}

		void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			IDeviceManager deviceManager = (sender as IDeviceManager);
            EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(deviceManager as IEventSender);
			receiver.SubscribeEvent(EventIDs.NEW_DEVICE, new EventHandler(OnNewDevice));
		}

		void OnNewDevice(object sender, EventArgs args)
		{
			IDevice device = (args as NewDeviceArgs).Device;
			// Only devices that expose a mixer are followed further.
			if (device is IMixable)
			{
                EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(device as IEventSender);
				receiver.Subscribe(new EventHandler(OnMixableDeviceSubscribe));
			}
		}

		void OnMixableDeviceSubscribe(object sender, EventArgs args)
		{
			IMixable mixable = (sender as IMixable);
			IMixer mixer = mixable.Mixer;
			try
			{
				// Speaker (master) and wave-out lines are tried separately, so a mixer lacking one
				// line still subscribes to the other.
				Subscribe(mixer[MixerLineType.DstSpeakers]);
			}
			catch(Calbelia.IO.DeviceException)
			{
			}
			try
			{
				Subscribe(mixer[MixerLineType.SrcWaveOut]);
			}
			catch(Calbelia.IO.DeviceException)
			{
			}
		}

		void Subscribe(IMixerLine line)
		{
			// Volume and mute controls are likewise tried separately, so a line missing one still
			// subscribes to the other; a DeviceException for a missing control is swallowed.
			try
			{
				Subscribe(line[MixerControlType.VolumeControl]);
			}
			catch (Calbelia.IO.DeviceException)
			{
			}
			try
			{
				Subscribe(line[MixerControlType.MuteControl]);
			}
			catch (Calbelia.IO.DeviceException)
			{
			}
		}

		void Subscribe(IMixerControl control)
		{
            EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(control as IEventSender);
			receiver.Subscribe(new EventHandler(OnSubscribeMixerControl));
		}

		void OnSubscribeMixerControl(object sender, EventArgs args)
		{
			IMixerControl mixerControl = (sender as IMixerControl);
            EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(mixerControl as IEventSender);
			// Subscribes to VALUE_CHANGED once the control's receiver calls back with the control
			// as sender.
			receiver.SubscribeEvent(EventIDs.VALUE_CHANGED, new EventHandler(OnMixerControlValueChanged), true, null);
		}

		void OnMixerControlValueChanged(object sender, EventArgs args)
		{
			lock (this)
			{
                bool oldMuteValue = m_mute;
                // Example: if the chain was unmuted before and the mixer's mute control now
                // reports muted, m_mute differs after Refresh and the remote is told; a pure
                // volume change leaves mute equal and sends nothing.
                Refresh();
                if (m_mediaRemoteControl != null)
                {
                    if (oldMuteValue != m_mute)
                    {
                        m_mediaRemoteControl.UpdateMuteStatus(Mute);
                    }
                }
			}
		}


		#region Volumes getter

		public IVolume[] GetAllVolumes()
		{
			ArrayList result = new ArrayList();

			if (m_sourceVolume != null)
			{
				if (m_sourceVolume.CanChange)
					result.Add(m_sourceVolume);
			}
			result.AddRange(GetOutputsVolume());
			// The list ends with this global volume itself, after the source volume (if present
			// and changeable) and the output sinks.
			result.Add(this);

			return (IVolume[])result.ToArray(typeof(IVolume));
		}

		private IVolume[] GetOutputsVolume()
		{
			ArrayList result = new ArrayList();
			foreach (IAudioOutput audioOutput in m_audioOutputs)
			{
				if (audioOutput.AudioSink.CanChange && audioOutput.Enabled)
				{
					result.Add(audioOutput.AudioSink);
				}
			}
			return (IVolume[])result.ToArray(typeof(IVolume));
		}

		#endregion

		int GetLevel()
		{
			// Scales the chain level to 0..16; for example a chain Maximum of 100 and Level of 50
			// gives 16 * 50 / 100 = 8. Convert.ToInt32 rounds the double to the nearest integer,
			// with halves going to the even neighbour.
			return Convert.ToInt32(Convert.ToDouble(Maximum) * Convert.ToDouble(m_volumeChain.Level) / Convert.ToDouble(m_volumeChain.Maximum));
		}

		void SetLevel(int level)
		{
			// Inverse scaling: level 8 with a chain Maximum of 100 gives 100 * 8 / 16 = 50,
			// rounded the same way.
			m_volumeChain.Level = Convert.ToInt32(Convert.ToDouble(m_volumeChain.Maximum) * Convert.ToDouble(level) / Convert.ToDouble(Maximum));
		}

        void OnAudioOutputsRefreshed()
        {
            lock (this)
            {
                // Runs when the sound controller reports a new set of outputs, so the averaged
                // output group matches the current list.
                Refresh();
            }
        }
	}
}
