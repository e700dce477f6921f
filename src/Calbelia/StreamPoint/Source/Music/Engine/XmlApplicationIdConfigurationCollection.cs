/*
 * Keeps an ordered list of application-id entries in step with the Player child elements of one
 * XML node. The constructor loads one wrapper per existing Player element. Add, Insert and Remove
 * change both the list and the XML, and Require rejects a duplicate or missing id. Lookup by id is
 * a linear scan, used both to check membership and to find the entry to remove.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlApplicationIdConfigurationCollection : AbstractXmlConfiguration, IApplicationIdConfigurationCollection
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        /// <summary>
        /// Order follows the XML element order on load and the index given to Insert.
        /// </summary>
        private ArrayList m_applicationIdConfigurations;
        #endregion

        #region Constructors
        private XmlApplicationIdConfigurationCollection()
        {
        }

        public XmlApplicationIdConfigurationCollection(XmlVarNode configurationNode)
        {
            Require.IsNotNull(configurationNode);
            m_configurationNode = configurationNode;

            m_applicationIdConfigurations = new ArrayList();

            ArrayList playersNodes = m_configurationNode.SelectNodes("Player");
            // Every Player element is loaded, even if two share a ref; the duplicate check applies
            // only to Add and Insert.
            foreach (XmlVarNode playerNode in playersNodes)
            {
                MusicApplicationIds id = (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), playerNode.GetVariable("@ref"));
                m_applicationIdConfigurations.Add(new XmlApplicationIdConfiguration(playerNode));
            }
        }
        #endregion

        #region IApplicationIdConfigurationCollection Members
        public int Count
        {
            get
            {
                return m_applicationIdConfigurations.Count;
            }
        }

        public IApplicationIdConfiguration this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1, so on an empty list every index fails the
                // check.
                Require.InRange(index, "index", 0, Count - 1);
                return m_applicationIdConfigurations[index] as IApplicationIdConfiguration;
            }
        }

        public void Clear()
        {
            // Iterates over a copy because Remove changes the list being enumerated. Removing each
            // id also drops its XML element.
            ArrayList appIdConfigurations = m_applicationIdConfigurations.Clone() as ArrayList;
            foreach (IApplicationIdConfiguration appIdConfiguration in appIdConfigurations)
            {
                Remove(appIdConfiguration.Id);
            }
        }

        public void Add(MusicApplicationIds id)
        {
            // An id already present is rejected with ExistingItemException before either the list
            // or the XML changes.
            Require.IsFalse(Contains(id), string.Format("{0}", id), typeof (ExistingItemException));
            XmlVarNode playerNode = m_configurationNode.CreateNode("Player");
            // The ref attribute holds the enum name, which the Id property and Remove's lookup
            // both rely on.
            playerNode.SetVariable("@ref", id.ToString());
            XmlApplicationIdConfiguration appIdConfig = new XmlApplicationIdConfiguration(playerNode);
            m_applicationIdConfigurations.Add(appIdConfig);
        }

        public void Insert(int index, MusicApplicationIds id)
        {
            Require.IsFalse(Contains(id), string.Format("{0}", id), typeof (ExistingItemException));
            // The same index is passed to the XML insert and to the list insert, so both place the
            // entry at that position.
            XmlVarNode playerNode = m_configurationNode.InsertElement(index, "Player");
            playerNode.SetVariable("@ref", id.ToString());
            XmlApplicationIdConfiguration appIdConfig = new XmlApplicationIdConfiguration(playerNode);
            m_applicationIdConfigurations.Insert(index, appIdConfig);
        }

        public void Remove(MusicApplicationIds id)
        {
            // An absent id is rejected with InexistentItemException before anything changes.
            Require.IsTrue(Contains(id), string.Format("{0}", id), typeof (InexistentItemException));
            m_applicationIdConfigurations.Remove(this[id]);
            // The XML element is found by its ref text, which is the enum name written by Add or
            // Insert, or read on load.
            XmlVarNode playerNode = m_configurationNode.SelectSingleNode(string.Format("Player[@ref='{0}']", id.ToString()));
            m_configurationNode.RemoveNode(playerNode);
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return m_applicationIdConfigurations.GetEnumerator();
        }
        #endregion

        #region Private interface
        /// <summary>
        /// Returns the first entry whose id matches, or null; Contains relies on that null.
        /// </summary>
        IApplicationIdConfiguration this[MusicApplicationIds id]
        {
            get
            {
                foreach (IApplicationIdConfiguration appIdConfig in m_applicationIdConfigurations)
                {
                    if (appIdConfig.Id == id)
                    {
                        return appIdConfig;
                    }
                }
                return null;
            }
        }

        private bool Contains(MusicApplicationIds id)
        {
            return this[id] != null;
        }

        #endregion

    }
}
