/*
 * Chosen by XmlMusicConfiguration for an Application element whose id is WMP. All XML reading is
 * inherited from XmlApplicationConfiguration.
 */
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlWMPApplicationConfiguration : XmlApplicationConfiguration, IWMPApplicationConfiguration
    {
        private XmlVarNode m_configurationNode;

        public XmlWMPApplicationConfiguration(XmlVarNode configurationNode) : base(configurationNode)
        {
            m_configurationNode = configurationNode;
        }
    }
}
