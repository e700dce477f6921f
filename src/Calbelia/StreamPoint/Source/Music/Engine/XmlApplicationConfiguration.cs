/*
 * Reads one application's settings from an XML node: its id, launch behaviour and timeouts, each
 * read again on every access. The library and player sections are turned into objects through
 * Instantiator. It first tries a class named after the application id, then a generic class. The
 * application-specific subclasses only pass the node through.
 */
using System;

using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public abstract class XmlApplicationConfiguration : AbstractXmlConfiguration, IApplicationConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        #region Constructors
        private XmlApplicationConfiguration()
        {
        }

        public XmlApplicationConfiguration(XmlVarNode configurationNode)
        {
            m_configurationNode = configurationNode;
        }
        #endregion

        #region IApplicationConfiguration Members
        public MusicApplicationIds Id
        {
            get
            {
                // Id comes from the id attribute and must match an enum member name with exact
                // case, since ignoreCase is false. An unknown value makes Enum.Parse throw.
                return (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), m_configurationNode.GetVariable("@id"), false);
            }
        }

        public bool LaunchOnStart
        {
            get
            {
                // Missing values fall back to defaults: not launched on start, and 5000 for both
                // timeouts. Text that Convert cannot read throws.
                return Convert.ToBoolean(m_configurationNode.GetVariable("LaunchOnStart/@value", "False"));
            }
        }

        public int LaunchTimeout
        {
            get
            {
                return Convert.ToInt32(m_configurationNode.GetVariable("LaunchTimeout/@value", "5000"));
            }
        }

        public int ExitTimeout
        {
            get
            {
                return Convert.ToInt32(m_configurationNode.GetVariable("ExitTimeout/@value", "5000"));
            }
        }


        public ILibraryConfiguration LibraryConfiguration
        {
            get
            {
                // A missing Library element gives null rather than a default object, and each
                // access builds a new object.
                XmlVarNode libraryNode = m_configurationNode.SelectSingleNode("Library");
                if (libraryNode == null)
                {
                    return null;
                }

                // Example: if Id prints as X, XmlXLibraryConfiguration is tried first, then
                // XmlLibraryConfiguration. Whichever is built receives the Library node as its
                // constructor argument.
                string[] names = new string[] { string.Format("Xml{0}LibraryConfiguration", Id), "XmlLibraryConfiguration"};
                Instantiator builder = new Instantiator();
                return builder.Instantiate(names, libraryNode) as ILibraryConfiguration;
            }
        }

        public IPlayerConfiguration PlayerConfiguration
        {
            get
            {
                XmlVarNode playerConfigNode = m_configurationNode.SelectSingleNode("Player");
                if (playerConfigNode == null)
                {
                    return null;
                }

                // Same two-step lookup for the Player node. A result that is not an
                // IPlayerConfiguration becomes null through the as cast.
                string[] names = new string[] { string.Format("Xml{0}PlayerConfiguration", Id), "XmlPlayerConfiguration"};
                Instantiator builder = new Instantiator();
                return builder.Instantiate(names, playerConfigNode) as IPlayerConfiguration;
            }
        }
        #endregion


    }
}
