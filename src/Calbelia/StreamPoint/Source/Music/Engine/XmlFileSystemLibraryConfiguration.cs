/*
 * Holds file-system library settings. It extends the common library options with a folder list, a
 * subfolder flag and per-type music file settings, all stored under the same Library node.
 * Instantiator picks it through the name XmlFileSystemLibraryConfiguration when the application id
 * is FileSystem.
 */
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlFileSystemLibraryConfiguration : XmlLibraryConfiguration, IFileSystemLibraryConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        public XmlFileSystemLibraryConfiguration(XmlVarNode configurationNode): base(configurationNode)
        {
            m_configurationNode = configurationNode;
        }

        #region IFileSystemLibraryConfiguration Members

        #region Folders Properties

        public IFolderConfigurationCollection FolderConfigurations
        {
            get
            {
                XmlVarNode foldersNode = m_configurationNode.SelectSingleNode("Folders");
                if (foldersNode == null)
                {
                    // Getting the collection creates an empty Folders element when none exists, so
                    // even a read changes the XML. Each call returns a new collection loaded from
                    // that element.
                    foldersNode = m_configurationNode.CreateNode("Folders");
                }
                return new XmlFolderConfigurationCollection(foldersNode);
            }
        }

        public bool IncludeSubfolders
        {
            get
            {
                // The flag is an attribute of the Folders element, and a missing value means
                // False. The setter writes True or False.
                return System.Convert.ToBoolean(m_configurationNode.GetVariable("Folders/@includeSubfolders", "False"));
            }
            set
            {
                m_configurationNode.SetVariable("Folders/@includeSubfolders", value.ToString());
            }
        }

        #endregion

        #region MusicFiles Properties
        public IMusicFileConfigurationCollection MusicFileConfigurations
        {
            get
            {
                // These music file settings sit under Content/MusicFiles of the library node. They
                // are separate from the root-level MusicFiles element used by
                // XmlMusicConfiguration.
                XmlVarNode musicFileNode = m_configurationNode.SelectSingleNode("Content/MusicFiles");
                if (musicFileNode == null)
                {
                    // Created on first read for the same reason as Folders: the collection
                    // constructor requires a non-null node.
                    musicFileNode = m_configurationNode.CreateNode("Content/MusicFiles");
                }
                return new XmlMusicFileConfigurationCollection(musicFileNode);
            }
        }

        #endregion

        #endregion
    }
}
