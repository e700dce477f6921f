/*
 * Reads and writes the library settings held in one Library XML node: aggregation order,
 * hysteresis, mode, and which kinds of content are aggregated. Every property goes straight to the
 * node, so nothing is cached and setters change the XML at once. Instantiator falls back to this
 * class when no application-specific library class exists.
 */
using System;

using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlLibraryConfiguration : AbstractXmlConfiguration, ILibraryConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        #region Constructors
        private XmlLibraryConfiguration()
        {
        }

        public XmlLibraryConfiguration(XmlVarNode configurationNode)
        {
            m_configurationNode = configurationNode;
        }
        #endregion

        public int AggregationOrder
        {
            get
            {
                // Order comes from an attribute on the node itself, while hysteresis below comes
                // from a child element. Both default to 0, and text that is not an integer makes
                // Convert throw.
                return Convert.ToInt32(m_configurationNode.GetVariable("@aggregationOrder", "0"));
            }
        }

        public int AggregationHysteresis
        {
            get
            {
                return Convert.ToInt32(m_configurationNode.GetVariable("AggregationHysteresis/@value", "0"));
            }
        }

        public AggregationMode AggregationMode
        {
            get
            {
                try
                {
                    // The mode is the text of an AggregationMode child element, read
                    // case-sensitively, and a missing element yields Synchro.
                    return (AggregationMode)Enum.Parse(typeof(AggregationMode), m_configurationNode.GetVariable("AggregationMode", AggregationMode.Synchro.ToString()), false);
                }
                catch (ArgumentException)
                {
                    // An unrecognised name also falls back to Synchro instead of throwing.
                    return AggregationMode.Synchro;
                }

            }
            set
            {
                // Writes the enum name, which the getter parses back unchanged.
                m_configurationNode.SetVariable("AggregationMode", value.ToString());
            }
        }


        public bool TracksAggregationEnabled
        {
            get
            {
                // Each content flag is an enabled attribute under Content, and a missing value
                // means False. Setters write True or False, which Convert.ToBoolean reads back.
                return Convert.ToBoolean(m_configurationNode.GetVariable("Content/Tracks/@enabled", "False"));
            }
            set
            {
                m_configurationNode.SetVariable("Content/Tracks/@enabled", value.ToString());
            }
        }

        public bool PlaylistsAggregationEnabled
        {
            get
            {
                return Convert.ToBoolean(m_configurationNode.GetVariable("Content/Playlists/@enabled", "False"));
            }
            set
            {
                m_configurationNode.SetVariable("Content/Playlists/@enabled", value.ToString());
            }
        }

        public bool RadiosAggregationEnabled
        {
            get
            {
                return Convert.ToBoolean(m_configurationNode.GetVariable("Content/Radios/@enabled", "False"));
            }
            set
            {
                m_configurationNode.SetVariable("Content/Radios/@enabled", value.ToString());
            }
        }
    }
}
