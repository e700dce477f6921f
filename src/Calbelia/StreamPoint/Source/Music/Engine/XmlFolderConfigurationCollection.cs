using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    /// <summary>
    /// Watched folders keyed by their expanded path. Enumeration order follows the Hashtable, not
    /// the document.
    /// </summary>
    public class XmlFolderConfigurationCollection : AbstractXmlConfiguration, IFolderConfigurationCollection
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        private Hashtable m_folderConfigurations;
        #endregion

        #region Constructors
        private XmlFolderConfigurationCollection()
        {
        }

        public XmlFolderConfigurationCollection(XmlVarNode configurationNode)
        {
            Require.IsNotNull(configurationNode);
            m_configurationNode = configurationNode;

            m_folderConfigurations = new Hashtable();

            ArrayList folderNodes = m_configurationNode.SelectNodes("Folder");
            foreach (XmlVarNode node in folderNodes)
            {
                XmlFolderConfiguration folderConfiguration = new XmlFolderConfiguration(node);
                // The key is the expanded path. Only the first of several Folder elements that
                // expand to the same path is kept.
                if (!m_folderConfigurations.Contains(folderConfiguration.Path))
                {
                    m_folderConfigurations.Add(folderConfiguration.Path, folderConfiguration);
                }
            }
        }
        #endregion

        #region IFolderConfigurationCollection Members
        public int Count
        {
            get
            {
                return m_folderConfigurations.Count;
            }
        }

        public bool Contains(string path)
        {
            // A null or empty path fails the contract check.
            Require.IsNotEmpty(path);

            return m_folderConfigurations.Contains(path);
        }

        public IFolderConfiguration this[string path]
        {
            get
            {
                Require.IsNotEmpty(path);

                // Returns null for a path that is not present.
                return m_folderConfigurations[path] as IFolderConfiguration;
            }
        }

        public IFolderConfiguration Add(string path)
        {
            Require.IsFalse(Contains(path), string.Format("{0}", path), typeof (ExistingItemException));

            XmlVarNode folderNode = m_configurationNode.CreateNode("Folder");
            // The path is stored as given and keyed by its expanded form, as on load.
            folderNode.SetVariable("@path", path);
            XmlFolderConfiguration folderConfiguration = new XmlFolderConfiguration(folderNode);
            m_folderConfigurations.Add(folderConfiguration.Path, folderConfiguration);
            return folderConfiguration;
        }

        public void Remove(string path)
        {
            Require.IsTrue(Contains(path), string.Format("{0}", path), typeof (InexistentItemException));

            m_folderConfigurations.Remove(path);
            // The XML nodes are found by comparing the expanded path of each Folder element; all
            // that expand to the path go, so a duplicate does not come back on the next load.
            foreach (XmlVarNode folderNode in m_configurationNode.SelectNodes("Folder"))
            {
                if (new XmlFolderConfiguration(folderNode).Path == path)
                {
                    m_configurationNode.RemoveNode(folderNode);
                }
            }
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return m_folderConfigurations.Values.GetEnumerator();
        }
        #endregion
    }
}
