/*
 * Chosen by XmlMusicConfiguration for an Application element whose id is iTunes. All XML reading
 * is inherited from XmlApplicationConfiguration.
 */
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmliTunesApplicationConfiguration : XmlApplicationConfiguration, IiTunesApplicationConfiguration
    {
        private XmlVarNode m_configurationNode;

        public XmliTunesApplicationConfiguration(XmlVarNode configurationNode) : base(configurationNode)
        {
            m_configurationNode = configurationNode;
        }
    }
}
