/*
 * Coordinates playback and volume across the audio outputs. It owns a GlobalVolume and a
 * SimpleAudioOutputManager built over the same AudioOutputs, passes play, stop, source and volume
 * requests to them, and tracks which device mixer is the default. Init must run after
 * construction: it initializes the outputs, listens for output changes and chains subscriptions
 * from the device manager to each new device, that device's connected event and its mixer's
 * selection event. Those events keep m_defaultMixer current, and SetAnyOutputButNotExcluded moves
 * selection off m_zootBoxMixer when wireless audio is not allowed. The volume, source, mode and
 * playback members take lock(this), but the device event handlers do not.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Calbelia;
using Calbelia.Diagnostics.Log;
using Calbelia.IO.Audio;
using Calbelia.Runtime.Remoting;
using Calbelia.UI.Extensions;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class SoundController : Disposable, ISoundController, IDisposable
	{
		private static Log Log = new Log();

		/// <summary>
		/// Counts Play calls that have no matching Stop yet; the manager is stopped only when Stop
		/// brings the count back to zero.
		/// </summary>
		private int m_playSemaphore;
		/// <summary>
		/// While true, Play only counts and doesn't start the manager; ResumePlay restarts playback
		/// if the count is nonzero.
		/// </summary>
		private bool m_suspendPlay;

		//In order to sample gateway volume when in PC control Mode
		private bool m_pcControlMode;
		/// <summary>
		/// The mixer last reported as selected by OnConnected or OnMixerSelected; it is null until
		/// one is seen and again after it is deselected.
		/// </summary>
		private IMixer		 m_defaultMixer;
		/// <summary>
		/// Mixer to reselect when PC control mode ends.
		/// </summary>
		private IMixer		 m_defaultUserMixer;
		private IAudioSource m_currentAudioSource;

		// USED TO TEST IF ZOOT BOX IS DEFAULT USER MIXER 
		private IMixer m_zootBoxMixer;

		private GlobalVolume			m_globalVolume;
		private IAudioOutputManager		m_audioOutputManager;
		private IMediaRemoteControl		m_mediaRemoteControl;
		private AudioOutputs			m_audioOutputs;
		private SourceEngineConfiguration m_sourceEngineConfiguration;

		public event AudioOutputsRefreshedDelegate AudioOutputsRefreshed;

		public SoundController(AudioOutputs audioOutputs, SourceEngineConfiguration sourceEngineConfiguration)
		{
			m_pcControlMode = false;
			m_suspendPlay	= false;
			m_playSemaphore = 0;

			m_audioOutputs				 = audioOutputs;
			m_sourceEngineConfiguration	 = sourceEngineConfiguration;

			m_globalVolume			   = new GlobalVolume(this, m_audioOutputs);
			m_audioOutputManager	   = new SimpleAudioOutputManager(m_audioOutputs);
		}

		public void Init()
		{
			m_audioOutputs.Initialize();
			m_audioOutputManager.AudioOutputChanged	  += new AudioOutputChangedDelegate(OnAudioOutputChanged);
			// Subscriptions chain from here: the device manager's subscription adds NEW_DEVICE,
			// each new device adds CONNECTED and a mixer subscription, and that subscription adds
			// MIXER_SELECTED.
			EventReceiver.Get(StreamPointEngine.Instance.DeviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));
			m_globalVolume.Initialize();
		}

		public void RegisterDevice(IMediaRemoteControl mediaRemoteControl)
		{
			m_mediaRemoteControl = mediaRemoteControl;
			m_globalVolume.RegisterDevice(mediaRemoteControl);
		}

		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry(disposing);
			if (disposing)
			{
				m_audioOutputs.AudioOutputChanged -= new AudioOutputChangedDelegate(OnAudioOutputChanged);
				EventReceiver.Close(this);

				// On disposal the wireless flag is stored as whether the default mixer is
				// m_zootBoxMixer, but only when both are known.
				if (m_defaultMixer != null && m_zootBoxMixer != null)
				{
					m_sourceEngineConfiguration.WirelessAudioAllowed = (m_defaultMixer == m_zootBoxMixer);
				}

				SetAnyOutputButNotExcluded();
			}
			Log.MethodExit();
		}

		#region ISoundController Members
		public IAudioSource CurrentSource
		{ 
			get{return m_currentAudioSource;}
		}

		public IAudioSink CurrentAudioSink
		{
			get{return m_audioOutputManager.AudioSink;}
		}

		public AudioOutputs AudioOutputs
		{
			get{return m_audioOutputs;}
		}

		public double GlobalVolumeLevel
		{
			set
			{
				lock(this)
				{
					// The fraction is scaled by GlobalVolume.Maximum; for a Maximum of 65535, 0.5
					// gives Convert.ToInt32(32767.5), which rounds to the even value 32768.
					m_globalVolume.Level = Convert.ToInt32(value * Convert.ToDouble(m_globalVolume.Maximum));
				}
			}

			get
			{
				double globalVolumeLevel;

				lock(this)
				{
					// Reverse mapping to a fraction, which stays in 0..1 while Level stays within
					// 0..Maximum.
					globalVolumeLevel = (Convert.ToDouble(m_globalVolume.Level) / Convert.ToDouble(m_globalVolume.Maximum));
				}

				return globalVolumeLevel;
			}
		}

		public IVolume[] AllVolumes
		{
			get
			{
				IVolume[] allVolumes;
				lock(this)
				{
					allVolumes = m_globalVolume.GetAllVolumes();
				}
				return allVolumes;
			}
		}

		public bool Mute
		{
			set
			{
				lock(this)
				{
					m_globalVolume.Mute = value;
				}
			}

			get
			{
				bool isMuted;

				lock(this)
				{
					isMuted = m_globalVolume.Mute;
				}

				return isMuted;
			}
		}

		public bool LocalPcPlaybackEnabled
		{
			get{return m_sourceEngineConfiguration.LocalPcPlaybackEnabled;}

			set
			{
				lock(this)
				{
					m_sourceEngineConfiguration.LocalPcPlaybackEnabled = value;
				}
			}
		}

		public void SetSource(IAudioSource source)
		{
			lock(this)
			{
				// Setting the same source again does nothing, so its volume isn't reapplied to
				// GlobalVolume.
				if(m_currentAudioSource != source)
				{
					m_currentAudioSource = source;
					m_globalVolume.SetSourceVolume(m_currentAudioSource);
				}
			}
		}

		public void ResetSource()
		{
			lock(this)
			{
				m_currentAudioSource = null;
				m_globalVolume.ResetSourceVolume();
			}
		}

		public bool SetOutput(IAudioOutput audioOutputToChange, bool enabled)
		{
			Log.LogMethodEntry(audioOutputToChange.DisplayedName, enabled);

			// The manager decides whether the change is accepted; the mode handling below runs
			// only on success.
			bool operationSucceeded = m_audioOutputManager.Change(audioOutputToChange, enabled);

			// If we are in sampling mode, we have to make sure to keep the current mixer
			// selected even if some other kind of output change occurs.

			if (operationSucceeded && m_pcControlMode)
			{
				if (m_sourceEngineConfiguration.PCControlModeRoomSwitchTutorial)
				{
					// The tutorial is modal on the calling thread, and its DontShowAgain choice is
					// stored inverted, so ticking it turns the flag off.
					TutorialWindow pcControlModeRoomSwitchTutorial = new TutorialWindow(StreamPoint.Source.Engine.Resources.PCControlModeRoomSwitchTutorial, Application.ProductName);
					pcControlModeRoomSwitchTutorial.ShowDialog();
					m_sourceEngineConfiguration.PCControlModeRoomSwitchTutorial = !pcControlModeRoomSwitchTutorial.DontShowAgain;
				}

				m_audioOutputManager.Mixer.Select();
			}

			return operationSucceeded;
		}

		public void EnterPCControlMode()
		{
			lock (this)
			{
				m_pcControlMode = true;
				// Remembers the last known default mixer so that ExitPCControlMode can reselect
				// it, then selects the manager's mixer.
				m_defaultUserMixer = m_defaultMixer;
				m_audioOutputManager.Mixer.Select();
			}
		}

		public void ExitPCControlMode()
		{
			lock (this)
			{
				m_pcControlMode = false;
				// If no default mixer was known on entry, nothing is reselected on exit.
				if (m_defaultUserMixer != null)
				{
					m_defaultUserMixer.Select();
				}
			}
		}

		public void GlobalVolumeUp()
		{
			lock(this)
			{
				// Unmutes first so the step is audible; Mute takes lock(this) again, which the
				// same thread already holds because Monitor locks are reentrant.
				if(Mute)
				{
					Mute = false;
				}

				m_globalVolume.Level += 1;
			}
		}

		public void GlobalVolumeDown()
		{
			lock(this)
			{
				if(Mute)
				{
					Mute = false;
				}

				m_globalVolume.Level -= 1;
			}
		}

		public void Play()
		{
			lock(this)
			{
				// The count rises even while suspended, so ResumePlay knows playback was
				// requested; for example Play, Play, Stop leaves 1 and keeps playing, and a second
				// Stop stops the manager.
				if(!m_suspendPlay)
				{
					m_audioOutputManager.Play();
				}

				m_playSemaphore++;
			}
		}
	
		public void Stop()
		{
			lock(this)
			{
				// A Stop at a count of zero is ignored, so the count never goes negative.
				if(m_playSemaphore != 0)
				{
					m_playSemaphore--;

					if(m_playSemaphore == 0)
					{
						m_audioOutputManager.Stop();
					}
				}
			}
		}

		public void ResumePlay()
		{
			lock(this)
			{
				m_suspendPlay = false;
				if (m_playSemaphore != 0)
				{
					m_audioOutputManager.Play();
				}
			}

		}

		public void SuspendPlay()
		{
			lock(this)
			{
				m_suspendPlay = true;
				// Stops regardless of the count, which is left unchanged for ResumePlay.
				m_audioOutputManager.Stop();
			}
		}

		public void NotifyAudioOutputRenamed(IAudioOutput audioOutput)
		{
			RaiseAudioOutputRefreshed(audioOutput, AudioOutputChangeFlag.Renamed);
		}
		#endregion

		#region Private methods
		private void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			IDeviceManager deviceManager = sender as IDeviceManager;
			EventReceiver newDeviceSubscriber = EventReceiver.Get(deviceManager);
			newDeviceSubscriber.SubscribeEvent(EventIDs.NEW_DEVICE, new EventHandler(OnNewDevice));
		}

		// We do not care about unplugged device cause this case is fully
		// manage by gateway management and thus equipments are destroyed

		//  Working on the following cases:
		//  1. Register the mixer selected event for IGateway device and IDongle device
		#region Events reaction on device subscribe
		private void OnNewDevice(object sender, EventArgs args)
		{
			// args is expected to be a NewDeviceArgs carrying the new device.
			IDevice newDevice = (args as NewDeviceArgs).Device;

			EventReceiver eventReceiverNewDevice = EventReceiver.Get(newDevice);
			eventReceiverNewDevice.Subscribe(new EventHandler(OnDeviceSubscribe));
		}

		private void OnDeviceSubscribe(object sender, EventArgs args)
		{
			IDevice subscribeDevice = sender as IDevice;
			EventReceiver eventReceiverMixer = EventReceiver.Get(subscribeDevice);
			eventReceiverMixer.SubscribeEvent(EventIDs.CONNECTED, new EventHandler(OnConnected), false);
			if (subscribeDevice is IMixable)
			{
				IMixer newDeviceMixer = (subscribeDevice as IMixable).Mixer;
				Subscribe(newDeviceMixer);
			}
		}

		private void Subscribe(IMixer mixer)
		{
			Log.MethodEntry();
			EventReceiver mixerSelectedEventProvider = EventReceiver.Get(mixer);
			mixerSelectedEventProvider.Subscribe(new EventHandler(OnSubscribeMixer));
		}

		private void OnSubscribeMixer(object sender, EventArgs args)
		{
			Log.MethodEntry();

			IMixer subscribeMixer = sender as IMixer;
			EventReceiver subscribeMixerReceiver = EventReceiver.Get(subscribeMixer);
			subscribeMixerReceiver.SubscribeEvent(EventIDs.MIXER_SELECTED, new EventHandler(OnMixerSelected), true);
		}

		private void OnConnected(object sender, EventArgs args)
		{
			// m_zootBoxMixer is used to test if zooboxMixer is DefaultUserMixer
			if (sender is IGatewayDongle)
			{
				// The dongle is expected to be IMixable; its mixer is recorded and the wireless
				// rule is applied at once.
				m_zootBoxMixer = (sender as IMixable).Mixer;
				// This is another more important reason to set a new output when zootbox is plugged
				SetAnyOutputButNotExcluded();
			}

			if (sender is Calbelia.StreamPoint.IO.IAudioOutput)
			{
				IMixer audioOutputMixer = ((sender as Calbelia.StreamPoint.IO.IAudioOutput) as IMixable).Mixer;
				// A connecting output whose mixer is already selected becomes the default mixer.
				if (audioOutputMixer.Selected)
				{
					m_defaultMixer = audioOutputMixer;
				}
			}
		}

		/// <summary>
		/// This method is overriding all other logic and setup the correct default mixer
		/// </summary>
		private void OnMixerSelected(object sender, EventArgs args)
		{
			Log.MethodEntry();

			bool selected = (args as BoolArgs).Value;
			IMixer eventMixer = sender as IMixer;
			 
			// Deselecting the current default clears it, and selecting a different mixer makes
			// that mixer the default; reselecting the current default changes nothing.
			if (m_defaultMixer == eventMixer && !selected)
			{
				m_defaultMixer = null;
			}

			if(m_defaultMixer != eventMixer)
			{
				if(selected)
				{
					// We should prevent output change when controling PC
					// by selecting the default audio output first
					if (m_pcControlMode && eventMixer != m_audioOutputManager.Mixer)
					{
						// The first output whose mixer is now selected is enabled through
						// SetOutput, which in PC control mode reselects the manager's mixer; the
						// manager's mixer after that change becomes the one to restore on exit.
						IAudioOutput defaultAudioOutput = DefaultAudioOutput();
						if (defaultAudioOutput != null)
						{
							SetOutput(defaultAudioOutput, true);
						}
						m_defaultUserMixer = m_audioOutputManager.Mixer;
					}

					m_defaultMixer = eventMixer;
				}
			}
		}

		private void OnAudioOutputChanged(IAudioOutput output, AudioOutputChangeFlag changeFlag)
		{
			RaiseAudioOutputRefreshed(output, changeFlag);
		}
		#endregion

		private void SetAnyOutputButNotExcluded()
		{
			// Does nothing until both the default mixer and m_zootBoxMixer are known.
			if (m_defaultMixer == null || m_zootBoxMixer == null)
			{
				return;
			}

			if (m_defaultMixer == m_zootBoxMixer && !m_sourceEngineConfiguration.WirelessAudioAllowed)
			{
				// Moves selection to the next mixer only when the default is m_zootBoxMixer and
				// wireless audio is disallowed.
				m_defaultMixer.SelectNext();
			}
		}

		private void RaiseAudioOutputRefreshed(IAudioOutput output, AudioOutputChangeFlag changeFlag)
		{
			// Subscribers get no arguments, so the output and change flag are not passed on to
			// them.
			if (AudioOutputsRefreshed != null)
			{
				AudioOutputsRefreshed();
			}
			if (m_mediaRemoteControl != null)
			{
				// When a remote control is registered, its Rooms menu is rebuilt and the current
				// mute state is sent again.
				m_mediaRemoteControl.RebuildMenuContent("Rooms");
				m_mediaRemoteControl.UpdateMuteStatus(m_globalVolume.Mute);
			}
		}

		private IAudioOutput DefaultAudioOutput()
		{
			// Returns the first output whose device mixer reports Selected, or null when none
			// does.
			foreach (IAudioOutput output in m_audioOutputs)
			{
				if (output.Device.Mixer.Selected)
				{
					return output;
				}
			}

			return null;
		}
		#endregion
	}
}
