/*
 * Keeps the live list of audio outputs and serves it as a data provider. Initialize hooks the
 * device manager; each new device that is an audio output gets subscribed, and its gateway
 * paired/unpaired and connected/disconnected events add or remove an AudioOutput, with its XML
 * configuration looked up or created by device id. Every list access locks this instance, and
 * AudioOutputChanged is raised after the lock is released. Connected and disconnected events from
 * gateways are ignored, so gateways enter only through pairing.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine.DataProviders;
using System;
using System.Collections;

namespace Calbelia.StreamPoint.Source.Engine.DataProviders
{
	public class AudioOutputs : DataProviderBase, IDataProvider
	{
		public static readonly string Name = "DataProviders.AudioOutputs";

		[NonSerialized]
		private static Log Log = new Log();

        public event AudioOutputChangedDelegate AudioOutputChanged;

        private SourceEngineConfiguration m_sourceEngineConfiguration;
        private IAudioOutputCollection m_audioOutputCollection;

	    public AudioOutputs(ISource source)
            : base(source)
        {
            // Requires source to be a Component whose Configuration is a
            // SourceEngineConfiguration; a non-Component source throws here and a different
            // configuration type leaves the field null.
            m_sourceEngineConfiguration = ((source as Component).Configuration as SourceEngineConfiguration);
            m_audioOutputCollection = new AudioOutputCollection();
        }

		#region Implementation of IDataProvider

        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        public string[] PropertyNames
		{
			get { return new string[] { "DisplayedName", "LocationName", "Enabled" }; }
		}

		public IItemCollection SelectItems(Query query)
		{
			lock (this)
			{
				// Builds a new AudioOutputCollection from the current items under the lock; the
				// query is not used, so every output is returned.
				return new AudioOutputCollection(m_audioOutputCollection.Collection);
			}
		}

        public int Count
        {
			get
			{
				lock (this)
				{
					return m_audioOutputCollection.Count;
				}
			}
        }

        public IAudioOutput this[int index]
        {
			get
			{
				lock (this)
				{
					return m_audioOutputCollection.GetItem(index) as IAudioOutput;
				}
			}
        }

        public void Initialize()
        {
            // Only registers interest in the device manager; the NEW_DEVICE subscription is made
            // later in OnDeviceManagerSubscribe, when the receiver calls back with the manager as
            // sender.
            EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(StreamPointEngine.Instance.DeviceManager as IEventSender);
            receiver.Subscribe(new EventHandler(OnDeviceManagerSubscribe));
        }

        public IEnumerator GetEnumerator()
        {
            lock (this)
            {
                // The lock covers only building the collection, not the caller's iteration.
                return new AudioOutputCollection(m_audioOutputCollection.Collection).GetEnumerator();
            }
        }

		#endregion


        public IAudioOutput Find(IDevice deviceTofind)
        {
            lock (this)
            {
                foreach (IAudioOutput audioOutput in m_audioOutputCollection)
                {
                    // Matches by device Id; the first output whose device has the same Id wins,
                    // and null means none matched.
                    if (audioOutput.Device.Id == deviceTofind.Id)
                    {
                        return audioOutput;
                    }
                }
                return null;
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
 
			if (device is Calbelia.StreamPoint.IO.IAudioOutput)
			{
                EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(device as IEventSender);
				receiver.Subscribe(new EventHandler(OnDeviceSubscribe));
			}
		}


		void OnDeviceSubscribe(object sender, EventArgs args)
		{
            IDevice device = (sender as IDevice);
            EventReceiver receiver = Calbelia.Runtime.Remoting.EventReceiver.Get(device as IEventSender);
			// Four events are wired per audio output device: pairing changes drive gateway
			// outputs, connection changes drive non-gateway ones.
			receiver.SubscribeEvent(EventIDs.GATEWAY_PAIRED, new EventHandler(OnGatewayPaired), true);
			receiver.SubscribeEvent(EventIDs.GATEWAY_UNPAIRED, new EventHandler(OnGatewayUnpaired), true);
			receiver.SubscribeEvent(EventIDs.CONNECTED, new EventHandler(OnConnected), false);
			receiver.SubscribeEvent(EventIDs.DISCONNECTED, new EventHandler(OnDisconnected), false);
		}

		void OnGatewayPaired(object sender, EventArgs args)
		{
            IAudioOutput audioOutput = null;
			lock (this)
			{
                // The configuration key is the device Id as a string, the same key Remove uses on
                // unpairing.
                AudioOutputXmlConfiguration audioOutputXmlConfiguration = AudioOutputXmlNode(sender as Calbelia.StreamPoint.IO.IAudioOutput, (sender as IDevice).Id.ToString());
                audioOutput = new AudioOutput(this.Source, sender as Calbelia.StreamPoint.IO.IAudioOutput, audioOutputXmlConfiguration);
				
				m_audioOutputCollection.Add(audioOutput);
			}
			// Raised outside the lock so event handlers run without holding this provider's lock.
			RaiseAudioOutputChanged(audioOutput, AudioOutputChangeFlag.Added);
 		}

		void OnGatewayUnpaired(object sender, EventArgs args)
		{
            IAudioOutput audioOutput = null;
			lock (this)
			{
                audioOutput = m_audioOutputCollection.Remove((sender as IDevice).Id.ToString());
			}
            RaiseAudioOutputChanged(audioOutput, AudioOutputChangeFlag.Removed);
 		}

		void OnConnected(object sender, EventArgs args)
		{
			if (!(sender is IGateway))
			{
                IAudioOutput audioOutput = null;
				lock (this)
				{
                    AudioOutputXmlConfiguration audioOutputXmlConfiguration = AudioOutputXmlNode(sender as Calbelia.StreamPoint.IO.IAudioOutput, (sender as IDevice).Id.ToString());
                    audioOutput = new AudioOutput(this.Source, sender as Calbelia.StreamPoint.IO.IAudioOutput, audioOutputXmlConfiguration);
                    // This name is provisional: UpdateDisplayedName below recomputes the name of
                    // each non-gateway output once the new one is in the list.
                    audioOutput.DisplayedName = Resources.LocalPCMenuText + ": " + audioOutput.LocationName;
					m_audioOutputCollection.Add(audioOutput);

					UpdateDisplayedName();
				}
				RaiseAudioOutputChanged(audioOutput, AudioOutputChangeFlag.Added);
			}
		}

		void OnDisconnected(object sender, EventArgs args)
		{
			if (!(sender is IGateway))
			{
                IAudioOutput audioOutput = null;
				lock (this)
				{
                    audioOutput = m_audioOutputCollection.Remove((sender as IDevice).Id.ToString());

					UpdateDisplayedName();
				}
                RaiseAudioOutputChanged(audioOutput, AudioOutputChangeFlag.Removed);
			}
		}

		/// <summary>
		/// Both callers hold the lock. If the list holds exactly one output, a non-gateway output
		/// gets the local-PC text; otherwise each non-gateway output shows its LocationName.
		/// Example: one local output shows the local text; when a second output of any kind joins,
		/// the count is 2 and the local one switches to its location name.
		/// </summary>
		private void UpdateDisplayedName()
		{
			foreach (IAudioOutput AudioOutput in m_audioOutputCollection)
			{
				if (!AudioOutput.IsGateway)
				{
					if (m_audioOutputCollection.Count == 1)
						AudioOutput.DisplayedName = Resources.LocalPCMenuText;
					else
						AudioOutput.DisplayedName = AudioOutput.LocationName;
				}
			}
		}

		/// <summary>
		/// Returns the stored XML configuration for this key, creating and adding a new entry from
		/// the audio output when none exists, so repeat connections of the same device reuse one
		/// entry.
		/// </summary>
		AudioOutputXmlConfiguration AudioOutputXmlNode(Calbelia.StreamPoint.IO.IAudioOutput audioOutput, string key)
		{
			AudioOutputXmlConfiguration audioOutputXmlConfig = null;
            audioOutputXmlConfig = m_sourceEngineConfiguration.GetXmlAudioOutput(key);
			if (audioOutputXmlConfig == null)
            {
				audioOutputXmlConfig = m_sourceEngineConfiguration.AddNewXmlAudioOutput(audioOutput, key, false);
            }
            return audioOutputXmlConfig;
		}

		void RaiseAudioOutputChanged(IAudioOutput audioOutput, AudioOutputChangeFlag changeFlag)
		{
			if (AudioOutputChanged != null)
			{
				AudioOutputChanged(audioOutput, changeFlag);
			}
		}

        public IAudioOutput GetFirstOutput()
        {
            lock (this)
            {
                // Iterating this goes through GetEnumerator, which takes the same lock again;
                // Monitor locks are reentrant, so this does not deadlock. Returns the first item,
                // or null when empty.
                foreach (IAudioOutput audioOutput in this)
                {
                    return audioOutput;
                }
            }
            return null;
        }

        public IAudioOutput FindAudioOutputFromName(string name)
        {
            lock (this)
            {
                foreach (IAudioOutput audioOutput in this)
                {
                    // String CompareTo is culture-sensitive; a result of 0 counts as a match, and
                    // the first match is returned.
                    if (audioOutput.AudioSink.FriendlyName.CompareTo(name) == 0)
                    {
                        return audioOutput;
                    }
                }
            }
            return null;
        }

        public IAudioOutput Find(string friendlyName)
        {
            lock (this)
            {
                foreach (IAudioOutput audioOutput in this)
                {
                    // Same matching rule as FindAudioOutputFromName: first output whose sink's
                    // friendly name compares equal, or null.
                    if (audioOutput.AudioSink.FriendlyName.CompareTo(friendlyName) == 0)
                    {
                        return audioOutput;
                    }
                }
            }
            return null;
        }
	}
}
