/*
 * Chosen by XmlMusicConfiguration for an Application element whose id is FileSystem. All XML
 * reading is inherited from XmlApplicationConfiguration.
 */
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlFileSystemApplicationConfiguration : XmlApplicationConfiguration, IFileSystemApplicationConfiguration
    {
        private XmlVarNode m_configurationNode;

        public XmlFileSystemApplicationConfiguration(XmlVarNode configurationNode) : base(configurationNode)
        {
            m_configurationNode = configurationNode;
        }
    }
}
