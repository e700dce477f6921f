/*
 * Wraps one output device as a named audio output that can be switched on or off, and whose volume
 * and mute go through a VolumeChain of that device's mixer lines. The name and the enabled flag
 * are mirrored into an AudioOutputXmlConfiguration. The constructor reads the first name and
 * enabled state from that configuration. It then tries to add the speaker destination line
 * (skipped for IGateway devices) and the wave-out source line; a line that throws DeviceException
 * is logged and left out, so the chain may hold zero, one or two lines. Setting LocationName or
 * Enabled writes through to the configuration, and two outputs are equal when their devices share
 * an Id.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.IO;
using Calbelia.IO.Audio;
using Calbelia.Runtime.Remoting;

using Calbelia;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class AudioOutput : ItemBase,
		IAudioOutput, IAudioOutputModifier, IAudioSink
	{
		#region Members declaration
		[NonSerialized]
		private static Log m_log = new Log();

		private Calbelia.StreamPoint.IO.IAudioOutput m_device;
		private string m_displayedName;
		private string m_locationName;
		private bool   m_enabled;
		private VolumeChain	m_mixerVolume;
		private AudioOutputXmlConfiguration m_audioOutputXmlNode;
		#endregion
	
		#region Methods and Constructors
		public AudioOutput(ISource source, Calbelia.StreamPoint.IO.IAudioOutput device, AudioOutputXmlConfiguration audioOutputXmlNode)
		{
			m_device = device;
			m_audioOutputXmlNode = audioOutputXmlNode;
			m_locationName = audioOutputXmlNode.AudioOutputName;
			// DisplayedName starts out equal to the stored name but is kept only in memory; a
			// later LocationName change overwrites it.
			m_displayedName = m_locationName;
			m_enabled = audioOutputXmlNode.Enabled;

			// The chain is named after the device mixer, and VolumeName and the warnings below
			// report that name.
			m_mixerVolume = new VolumeChain(m_device.Mixer.Name);

			try
			{
				if (!(device is IGateway))
					m_mixerVolume.Add(new MixerVolume(m_device.Mixer[MixerLineType.DstSpeakers]));
			}
			catch (DeviceException)
			{
				m_log.LogWarning("Mixer line DstSpeakers not accessible for :" + m_mixerVolume.VolumeName);
			}

			try
			{
				m_mixerVolume.Add(new MixerVolume(m_device.Mixer[MixerLineType.SrcWaveOut]));
			}
			catch (DeviceException)
			{
				m_log.LogWarning("Mixer line SrcWaveOut not accessible for :" + m_mixerVolume.VolumeName);
			}

			Handle = new AudioOutputHandle(null, this);
		}

		public override string ToString()
		{
			return string.Format("<{0}>", m_locationName);
		}

		public override bool Equals(Object obj)
		{
			// An object that isn't an IAudioOutput becomes null through the as cast, so the typed
			// overload returns false instead of throwing.
			return (Equals(obj as IAudioOutput));
		}

		public bool Equals(IAudioOutput audioOutput)
		{
			if (Object.ReferenceEquals(audioOutput, null))
				return false;

			// Equality ignores name and enabled state and compares only device Ids, so two
			// wrappers around the same device are equal.
			return (m_device.Id.Equals(audioOutput.Device.Id));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion
	
		#region Properties
		public string LocationName
		{
			set
			{
				// Only a real change is written, so assigning the current name doesn't touch the
				// XML or raise its change event; a rename also replaces any custom DisplayedName.
				if (m_locationName != value)
				{
					m_locationName = value;

					DisplayedName = value;

					m_audioOutputXmlNode.AudioOutputName = value;
				}
			}
			get { return m_locationName; }
		}

		public string DisplayedName
		{
			set { m_displayedName = value; }
			get { return m_displayedName; }
		}

		public bool Enabled
		{
			get{return m_enabled;}
			set
			{
				// As with LocationName, an unchanged value neither writes the attribute nor raises
				// XmlChanged.
				if (m_enabled != value)
				{
					m_enabled = value;
					m_audioOutputXmlNode.Enabled = value;
				}
			}
		}

		public Calbelia.StreamPoint.IO.IAudioOutput Device
		{
			get { return m_device; }
		}

		public bool IsGateway
		{
			get { return (m_device is IGateway); }
		}

		#region IMaster Members
		public IAudioSink AudioSink
		{
			get{return this;}
		}
		#endregion

		#region IVolume Members
		public string FriendlyName
		{
			get { return m_device.Mixer.Name; }
		}

		public IMixer Mixer
		{
			get { return m_device.Mixer; }
		}

		public int Maximum
		{
			// Fixed top of the volume range, the same value MixerVolume reports.
			get{return 65535;}
		}

		public string VolumeName
		{
			get{return m_mixerVolume.VolumeName;}
		}

		public bool CanChange
		{
			get{return m_mixerVolume.CanChange;}
		}

		public int Level
		{
			set{m_mixerVolume.Level = value;}
			get{return m_mixerVolume.Level;}
		}

		public bool Mute
		{
			set{m_mixerVolume.Mute = value;}
			get{return m_mixerVolume.Mute;}
		}
		#endregion

		/// <summary>
		/// String-keyed access: DisplayedName and LocationName can be read and written, Enabled can
		/// only be read (as "True" or "False"), and any other key goes to ItemBase.
		/// </summary>
		public override string this[string propertyName]
		{
			set
			{
				switch (propertyName)
				{
					case "DisplayedName":
						DisplayedName = value;
						break;
					case "LocationName":
						LocationName = value;
						break;
					default:
						base[propertyName] = value;
						break;
				}
			}
			get
			{
				switch (propertyName)
				{
					case "DisplayedName":
						return DisplayedName;
					case "LocationName":
						return LocationName;
					case "Enabled":
						return Enabled.ToString();
					default:
						return base[propertyName];
				}
			}
		}
		#endregion
	}
}
