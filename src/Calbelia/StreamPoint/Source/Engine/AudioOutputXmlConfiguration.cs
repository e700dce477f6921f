/*
 * Reads and writes the name, key and enabled attributes of one AudioOutput XML element, and raises
 * XmlChanged after each write or removal so that the owner can persist the change. One constructor
 * wraps an existing element; the other creates a new AudioOutput child under the parent and sets
 * all three attributes. The key has no setter, so it stays fixed after creation.
 */
using System;
using System.Runtime.CompilerServices;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class AudioOutputXmlConfiguration
	{
		#region Constants
		private static readonly string KEY_ATTRIBUTE = "key";
		private static readonly string NAME_ATTRIBUTE = "name";
		private static readonly string ENABLED_ATTRIBUTE = "enabled";
		#endregion

		#region Members declaration
		private XmlVarNode m_audioOutputNode;
		private XmlVarNode m_parentNode;
		#endregion

		public event EventHandler XmlChanged;

		/// <summary>
		/// Private so that instances come only from the two internal constructors, which chain to
		/// it.
		/// </summary>
		private AudioOutputXmlConfiguration()
		{
		}

		internal AudioOutputXmlConfiguration(XmlVarNode parentXmlNode, XmlVarNode audioOutputXmlNode):this()
		{
			m_parentNode = parentXmlNode;
			m_audioOutputNode = audioOutputXmlNode;
		}

		internal AudioOutputXmlConfiguration(XmlVarNode parentXmlNode, string audioOutputName, string audioOutputKey, bool isGatewayEnabled):this()
		{
			m_parentNode = parentXmlNode;
			m_audioOutputNode = parentXmlNode.CreateNode("AudioOutput");
			m_audioOutputNode.SetAttribute(NAME_ATTRIBUTE, audioOutputName);
			m_audioOutputNode.SetAttribute(KEY_ATTRIBUTE, audioOutputKey);
			m_audioOutputNode.SetAttribute(ENABLED_ATTRIBUTE, isGatewayEnabled.ToString());
		}

		#region Properties
		public string AudioOutputName
		{
			get 
			{
				// Attributes are read through a variable path made of "@" followed by the
				// attribute name.
				return m_audioOutputNode.GetVariable("@" + NAME_ATTRIBUTE);
			}
			set
			{
				m_audioOutputNode.SetAttribute(NAME_ATTRIBUTE, value);
				RaiseXmlChanged();
			}
		}

		public string AudioOutputKey
		{
			get 
			{
				return m_audioOutputNode.GetVariable("@" + KEY_ATTRIBUTE);
			}
		}

		public bool Enabled
		{
			get
			{
				// A missing enabled attribute defaults to "True", so an output stored without one
				// counts as enabled; Convert.ToBoolean throws FormatException for any text other
				// than true or false.
				return Convert.ToBoolean(m_audioOutputNode.GetVariable("@" + ENABLED_ATTRIBUTE, (true.ToString())));
			}
			set
			{
				m_audioOutputNode.SetAttribute(ENABLED_ATTRIBUTE, value.ToString());
				RaiseXmlChanged();
			}
		}
		#endregion

		public void Remove()
		{
			// Detaches the element from the parent given at construction; the field is not cleared
			// and still points at the detached element.
			m_parentNode.RemoveNode(m_audioOutputNode);
			RaiseXmlChanged();
		}

		#region Private methods
		protected virtual void RaiseXmlChanged()
		{
			// The null check means a write with no handler hooked just changes the XML without
			// notifying anyone.
			if (XmlChanged != null)
			{
				XmlChanged(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
