/*
 * Chosen by XmlMusicConfiguration for an Application element whose id is DirectX. All XML reading
 * is inherited from XmlApplicationConfiguration.
 */
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlDirectXApplicationConfiguration : XmlApplicationConfiguration, IDirectXApplicationConfiguration
    {
        private XmlVarNode m_configurationNode;

        public XmlDirectXApplicationConfiguration(XmlVarNode configurationNode) : base(configurationNode)
        {
            m_configurationNode = configurationNode;
        }
    }
}
