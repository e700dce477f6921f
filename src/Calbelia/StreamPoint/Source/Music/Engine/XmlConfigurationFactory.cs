/*
 * Produces the music configuration view over a given source configuration.
 */
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlConfigurationFactory : IConfigurationFactory
    {
        #region Member Data
        private ISourceConfiguration m_sourceConfiguration;
        #endregion
    
        #region Constructors
        /// <summary>
        /// Being private, the parameterless constructor forces callers to supply a source
        /// configuration.
        /// </summary>
        private XmlConfigurationFactory()
        {
        }

        public XmlConfigurationFactory(ISourceConfiguration sourceConfiguration)
        {
            m_sourceConfiguration = sourceConfiguration;
        }
        #endregion

        #region IConfigurationFactory Members

        public IMusicConfiguration Configuration
        {
            get
            {
                // Each access builds a new XmlMusicConfiguration over the same source
                // configuration object.
                return new XmlMusicConfiguration(m_sourceConfiguration);	
            }
        }

        #endregion

    }
}
