/*
 * Chosen by XmlMusicConfiguration for an Application element whose id is MusicMatch. All XML
 * reading is inherited from XmlApplicationConfiguration.
 */
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlMusicMatchApplicationConfiguration : XmlApplicationConfiguration, IMusicMatchApplicationConfiguration
    {
        private XmlVarNode m_configurationNode;

        public XmlMusicMatchApplicationConfiguration(XmlVarNode configurationNode) : base(configurationNode)
        {
            m_configurationNode = configurationNode;
        }
    }
}
