/*
 * Keeps the MusicFile child elements of one node in a table keyed by their type text, and mirrors
 * Add and Remove into the XML. The constructor loads every existing element, and Contains and the
 * indexer look up the table. Require guards Add and Remove, so a type cannot be added twice or
 * removed when absent.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Core;


namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlMusicFileConfigurationCollection : AbstractXmlConfiguration, IMusicFileConfigurationCollection
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        /// <summary>
        /// Keys are strings compared case-sensitively, so mp3 and MP3 would be separate entries.
        /// </summary>
        private Hashtable m_musicFileConfigurations;
        #endregion

        #region Constructors
        private XmlMusicFileConfigurationCollection()
        {
        }

        public XmlMusicFileConfigurationCollection(XmlVarNode configurationNode)
        {
            Require.IsNotNull(configurationNode);
            m_configurationNode = configurationNode;

            m_musicFileConfigurations = new Hashtable();

            ArrayList musicFileNode = m_configurationNode.SelectNodes("MusicFile");
            foreach (XmlVarNode node in musicFileNode)
            {
                string type = node.GetVariable("@type");
                // Hashtable.Add throws ArgumentException when two MusicFile elements share a type,
                // so such XML makes loading fail.
                m_musicFileConfigurations.Add(type, new XmlMusicFileConfiguration(node));
            }
        }
        #endregion

        #region IMusicFileConfigurationCollection Members
        public int Count
        {
            get
            {
                return m_musicFileConfigurations.Count;
            }
        }

        public bool Contains(string type)
        {
            Require.IsNotEmpty(type);
            
            return m_musicFileConfigurations.Contains(type);
        }

        public IMusicFileConfiguration this[string type]    
        {
            get
            {
                Require.IsNotEmpty(type);
            
                // An unknown type returns null rather than throwing.
                return m_musicFileConfigurations[type] as IMusicFileConfiguration;
            }
        }

        public IMusicFileConfiguration Add(string type)
        {
            Require.IsNotEmpty(type);
            Require.IsFalse(Contains(type),string.Format("{0}", type.ToString()), typeof (ExistingItemException));
            
            XmlVarNode musicFileNode = m_configurationNode.CreateNode("MusicFile");
            musicFileNode.SetVariable("@type", type.ToString());
            XmlMusicFileConfiguration musicFileConfiguration = new XmlMusicFileConfiguration(musicFileNode);
            // The key is the same text written to the type attribute, so a later load keys the
            // entry the same way.
            m_musicFileConfigurations.Add(type, musicFileConfiguration);
            return musicFileConfiguration;
        }

        public void Remove(string type)
        {
            Require.IsNotEmpty(type);
            Require.IsTrue(Contains(type),string.Format("{0}", type.ToString()), typeof (InexistentItemException));
            
            // The table entry goes first, then the first MusicFile element whose type attribute
            // equals the given text.
            m_musicFileConfigurations.Remove(type);
            XmlVarNode musicFileNode = m_configurationNode.SelectSingleNode(string.Format("MusicFile[@type='{0}']",type));
            m_configurationNode.RemoveNode(musicFileNode);
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            // Enumeration follows Hashtable order, not the XML element order.
            return m_musicFileConfigurations.Values.GetEnumerator();
        }
        #endregion
    }
}
