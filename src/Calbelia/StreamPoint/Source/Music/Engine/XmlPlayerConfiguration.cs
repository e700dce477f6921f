/*
 * Reads a player's settings from one Player XML node: visibility, default and current priority,
 * operation timeout, and the name of its private playlist. Only the current priority can be
 * written. Everything else is read from the node on each access, with a fallback when missing.
 */
using System;

using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlPlayerConfiguration : AbstractXmlConfiguration, IPlayerConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        #region Constructors
        private XmlPlayerConfiguration()
        {
        }

        public XmlPlayerConfiguration(XmlVarNode configurationNode)
        {
            m_configurationNode = configurationNode;
        }
       #endregion

        #region IPlayerConfiguration Members

        public bool UserVisible
        {
            get
            {
                // A missing userVisible attribute means True.
                return Convert.ToBoolean(m_configurationNode.GetVariable("@userVisible", "True"));
            }
        }

        public int DefaultPriority
        {
            get
            {
                // Both priorities are attributes of the Priority child, named default and current.
                // Either one returns -1 when absent.
                return Convert.ToInt32(m_configurationNode.GetVariable("Priority/@default", "-1"));
            }
        }

        public int Priority
        {
            get
            {
                return Convert.ToInt32(m_configurationNode.GetVariable("Priority/@current", "-1"));
            }
            set
            {
                // Only current changes, so DefaultPriority keeps its configured value.
                m_configurationNode.SetVariable("Priority/@current", value.ToString());
            }
        }

        public int OperationTimeout
        {
            get
            {
                // A missing value means 5000, and text that is not an integer makes Convert throw.
                return Convert.ToInt32(m_configurationNode.GetVariable("OperationTimeout/@value", "5000"));
            }
        }

        public string PrivatePlaylistName
        {
            get
            {
                // Falls back to StreamPoint when no name is configured.
                return m_configurationNode.GetVariable("PrivatePlaylist/@name", "StreamPoint");
            }
        }

        #endregion
    }
}
