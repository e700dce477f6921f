/*
 * Provides the music configuration built on a source configuration's XML root. It turns each
 * Applications/Application element into an application configuration object through Instantiator.
 * It also gives the root-level music file settings and reads and writes the shuffle artist-variety
 * flag. All access goes through the root of m_configuration cast to SourceConfiguration.
 */
using System.Collections;
using System;

using Calbelia.StreamPoint.Xml;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlMusicConfiguration : AbstractXmlConfiguration, IMusicConfiguration
    {
        public XmlMusicConfiguration(ISourceConfiguration configuration) : base(configuration)
        {
        }

        #region IMusicConfiguration Members
        public IApplicationConfiguration[] ApplicationConfigurations
        {
            get
            {
                ArrayList appConfigNodes = (m_configuration as SourceConfiguration).Root.SelectNodes("Applications/Application");

                ArrayList appConfigurations = new ArrayList();
                string[] names;
                Instantiator builder;

                foreach (XmlVarNode appConfigNode in appConfigNodes)
                {
                    string id = appConfigNode.GetVariable("@id");
                    // Only the id-specific class is tried, with no generic fallback: an id of
                    // DirectX maps to XmlDirectXApplicationConfiguration.
                    names = new string[] {string.Format("Xml{0}ApplicationConfiguration",id)};
                    builder = new Instantiator();
                    IApplicationConfiguration appConfig = builder.Instantiate(names, appConfigNode) as IApplicationConfiguration;
                    // Applications whose class cannot be found or built are left out. The array
                    // can therefore be shorter than the element list, or empty.
                    if (appConfig != null)
                    {
                        appConfigurations.Add(appConfig);
                    }
                }

                // ToArray with the element type gives a typed IApplicationConfiguration array
                // rather than object[], so the cast succeeds.
                return appConfigurations.ToArray(typeof (IApplicationConfiguration)) as IApplicationConfiguration[];
            }
        }

        public IMusicFileConfigurationCollection MusicFileConfigurations
        {
            get
            {
                XmlVarNode musicFilesNode = (m_configuration as SourceConfiguration).Root.SelectSingleNode("MusicFiles");
                if (musicFilesNode == null)
                {
                    // A missing MusicFiles element is created under the root on first read,
                    // because the collection constructor requires a node.
                    musicFilesNode = (m_configuration as SourceConfiguration).Root.CreateNode("MusicFiles");
                }
                return new XmlMusicFileConfigurationCollection(musicFilesNode);
            }
        }

        public bool ShuffleMaximizeArtistVariety
        {
            // Stored in the enabled attribute of ShuffleMaximizeArtistVariety, and a missing value
            // means False.
            get{return Convert.ToBoolean((m_configuration as SourceConfiguration).Root.GetVariable("ShuffleMaximizeArtistVariety/@enabled", "False"));}
            set{(m_configuration as SourceConfiguration).Root.SetVariable("ShuffleMaximizeArtistVariety/@enabled", value.ToString());}
        }
        #endregion
    }
}
