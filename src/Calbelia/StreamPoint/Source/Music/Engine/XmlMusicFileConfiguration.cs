/*
 * Wraps one MusicFile XML element: its type attribute, an enabled flag and the list of preferred
 * players for that type. Equality is by type text. Each read of the preferred player list returns
 * a new XmlApplicationIdConfigurationCollection bound to the PreferedPlayers child.
 */
using System;

using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlMusicFileConfiguration : AbstractXmlConfiguration, IMusicFileConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        #region Constructors
        private XmlMusicFileConfiguration()
        {
        }

        public XmlMusicFileConfiguration(XmlVarNode configurationNode)
        {
            m_configurationNode = configurationNode;
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, null))
            {
                return false;
            }

            IMusicFileConfiguration config = obj as IMusicFileConfiguration;

            if (config == null)
            {
                return false;
            }

            // The type comparison is ordinal and case-sensitive, matching how the collection keys
            // its entries.
            return Type.Equals(config.Type);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }

        #region IMusicFileConfiguration Members
        public string Type
        {
            get
            {
                return m_configurationNode.GetVariable("@type");
            }
        }

        public bool Enabled
        {
            get
            {
                // A missing enabled attribute means false, and the setter writes True or False.
                return Convert.ToBoolean(m_configurationNode.GetVariable("@enabled", "false"));
            }
            set
            {
                m_configurationNode.SetVariable("@enabled", value.ToString());
            }
        }

        #endregion

        #region IMusicFileConfiguration Members

        public IApplicationIdConfigurationCollection PreferedPlayerConfigurations
        {
            get
            {
                XmlVarNode playerNode = m_configurationNode.SelectSingleNode("PreferedPlayers");
                if (playerNode == null)
                {
                    // Reading creates an empty PreferedPlayers element when absent. The collection
                    // constructor, which requires a non-null node, then has an element to add
                    // Player children to.
                    playerNode = m_configurationNode.CreateNode("PreferedPlayers");
                }

                return new XmlApplicationIdConfigurationCollection(playerNode);
            }
        }

        #endregion

    }
}
