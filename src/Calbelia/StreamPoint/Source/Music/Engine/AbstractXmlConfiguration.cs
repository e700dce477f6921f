/*
 * Base class that keeps one configuration object and writes it back when Save is called, by
 * passing the call to that object's own Save.
 */
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;


namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public abstract class AbstractXmlConfiguration
    {
        /// <summary>
        /// Static, so all instances share one value, and each constructor call that takes a
        /// configuration replaces it for every instance.
        /// </summary>
        protected static ISourceConfiguration m_configuration;

        public AbstractXmlConfiguration()
        {
         
        }

        public AbstractXmlConfiguration(ISourceConfiguration configuration)
            : this()
        {
            m_configuration = configuration;           
        }

        #region Public Methods

        public void Save()
        {
            m_configuration.Save();
        }

        #endregion
    }
}
