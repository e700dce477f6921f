/*
 * Extends SourceConfiguration with the source engine's settings: three boolean flags kept as
 * element text, and a key-indexed table of AudioOutputXmlConfiguration wrappers for the
 * AudioOutput elements. Initialize looks these nodes up in Root after the base class has
 * initialized. Each wrapper, whether loaded here or added later, has its XmlChanged hooked to
 * Save, so renaming, enabling or removing an output persists the file straight away. The three
 * flag setters only change node text and don't call Save themselves.
 */
using System;
using System.Collections;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class SourceEngineConfiguration : SourceConfiguration
	{
		#region Members declaration
		private XmlVarNode m_audioOutputsNode;
		private Hashtable m_audioOutputNodes;

		private XmlVarNode m_localPcPlaybackEnabledNode;
		private XmlVarNode m_wirelessAudioAllowedNode;
		private XmlVarNode m_pCControlModeRoomSwitchTutorial;
		#endregion

		#region Methods and Constructors
		public SourceEngineConfiguration(string filePath):base(filePath)
		{
		}

		public SourceEngineConfiguration(string filePath, string xmlContent):base(filePath, xmlContent)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();

			// These two nodes aren't created when they are missing, so the LocalPcPlaybackEnabled
			// and WirelessAudioAllowed accessors need the elements to be present in the file.
			m_localPcPlaybackEnabledNode = Root.SelectSingleNode("//LocalPcPlaybackEnabled");
			m_wirelessAudioAllowedNode   = Root.SelectSingleNode("//WirelessAudioAllowed");

			m_pCControlModeRoomSwitchTutorial = Root.SelectSingleNode("//PCControlModeRoomSwitchTutorial");
			if (m_pCControlModeRoomSwitchTutorial == null)
			{
				// Unlike the other two flags, the tutorial flag is created with "true" when
				// absent, so the tutorial is shown by default.
				m_pCControlModeRoomSwitchTutorial = Root.CreateNode("PCControlModeRoomSwitchTutorial");
				m_pCControlModeRoomSwitchTutorial.InnerText = "true";
			}

			// The table is rebuilt on every Initialize, and only when an AudioOutputs element
			// exists is it filled.
			m_audioOutputNodes = new Hashtable();
			m_audioOutputsNode = Root.SelectSingleNode("//AudioOutputs");
			if (m_audioOutputsNode != null)
			{
				ArrayList audioOutputsXmlNodes = m_audioOutputsNode.SelectNodes("//AudioOutput");
				AudioOutputXmlConfiguration audioOutputXmlNode;
				foreach (XmlVarNode xmlNode in audioOutputsXmlNodes)
				{
					audioOutputXmlNode = new AudioOutputXmlConfiguration(m_audioOutputsNode, xmlNode);
					HookXmlChangedEvent(audioOutputXmlNode);
					// Hashtable.Add throws ArgumentException on a duplicate key, so two
					// AudioOutput elements with the same key attribute stop initialization.
					m_audioOutputNodes.Add(audioOutputXmlNode.AudioOutputKey, audioOutputXmlNode);
				}
			}
		}

		public AudioOutputXmlConfiguration AddNewXmlAudioOutput(Calbelia.StreamPoint.IO.IAudioOutput audioOuput, string key, bool enabled)
		{
			string name;

			// Gateways get the default new-room name from resources, and other outputs are named
			// after their mixer.
			if (audioOuput is IGateway)
			{
				GetRoomsCount();
				name = Resources.DefaultNewRoomName;
			}
			else
			{
				name = audioOuput.Mixer.Name;
			}

			AudioOutputXmlConfiguration outputXmlConfiguration = new AudioOutputXmlConfiguration(m_audioOutputsNode,
				name, key, enabled);
			// New wrappers are hooked and indexed the same way as loaded ones; a duplicate key
			// makes Hashtable.Add throw after the element has already been created.
			HookXmlChangedEvent(outputXmlConfiguration);
			m_audioOutputNodes.Add(key, outputXmlConfiguration);

			return outputXmlConfiguration;
		}

		public AudioOutputXmlConfiguration GetXmlAudioOutput(string audioOutputKey)
		{
			// An unknown key returns null instead of throwing.
			if (m_audioOutputNodes.Contains(audioOutputKey))
			{
				return m_audioOutputNodes[audioOutputKey] as AudioOutputXmlConfiguration;
			}
			else
			{
				return null;
			}
		}

		public void RemoveXmlAudioOutput(string audioOutputKey)
		{
			(m_audioOutputNodes[audioOutputKey] as AudioOutputXmlConfiguration).Remove();
			// By this point the wrapper's Remove has deleted the element and, through the hooked
			// handler, saved the file; only then is the key dropped from the table.
			m_audioOutputNodes.Remove(audioOutputKey);
		}
		#endregion

		#region Properties
		public bool LocalPcPlaybackEnabled
		{
			get 
			{
				// Convert.ToBoolean accepts "True" or "False" in any case, which matches the
				// bool.ToString text the setter writes.
				return Convert.ToBoolean(m_localPcPlaybackEnabledNode.InnerText);
			}
			set
			{
				m_localPcPlaybackEnabledNode.InnerText = value.ToString();
			}
		}

		public bool WirelessAudioAllowed
		{
			get
			{
				return Convert.ToBoolean(m_wirelessAudioAllowedNode.InnerText);
			}
			set
			{
				m_wirelessAudioAllowedNode.InnerText = value.ToString();
			}
		}

		public bool PCControlModeRoomSwitchTutorial
		{
			get
			{
				return Convert.ToBoolean(m_pCControlModeRoomSwitchTutorial.InnerText);
			}
			set
			{
				m_pCControlModeRoomSwitchTutorial.InnerText = value.ToString();
			}
		}

		private int GetRoomsCount()
		{
			int roomsCount = 0;

			foreach (AudioOutputXmlConfiguration audioOutputXmlConfiguration in m_audioOutputNodes.Values)
			{
				// Counts stored outputs whose name contains the default room name anywhere, using
				// culture-sensitive IndexOf, so renamed copies that keep that text are counted
				// too.
				if (audioOutputXmlConfiguration.AudioOutputName.IndexOf(Calbelia.StreamPoint.Source.Engine.Resources.DefaultNewRoomName) >= 0)
				{
					roomsCount++;
				}
			}
			return roomsCount;
		}
		#endregion

		#region Private methods
		private void HookXmlChangedEvent(AudioOutputXmlConfiguration audioOutputXmlConfiguration)
		{
			audioOutputXmlConfiguration.XmlChanged += new EventHandler(OnAudioOutputXmlConfigurationXmlChanged);
		}

		private void OnAudioOutputXmlConfigurationXmlChanged(object sender, EventArgs e)
		{
			// Any wrapper change calls the base Save, so XML edits made through the wrappers are
			// persisted without a separate call.
			Save();
		}
		#endregion
	}
}
