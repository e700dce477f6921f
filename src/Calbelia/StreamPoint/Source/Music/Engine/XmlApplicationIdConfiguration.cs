/*
 * Wraps an XML element that refers to a music application through its ref attribute, read again on
 * each access. Two instances are equal when their ids match, whichever element they wrap. The same
 * holds against any other IApplicationIdConfiguration.
 */
using System;

using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlApplicationIdConfiguration : AbstractXmlConfiguration, IApplicationIdConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        #region Constructors
        private XmlApplicationIdConfiguration()
        {
        }

        public XmlApplicationIdConfiguration(XmlVarNode configurationNode)
        {
            m_configurationNode = configurationNode;
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, null))
            {
                return false;
            }

            IApplicationIdConfiguration config = obj as IApplicationIdConfiguration;

            if (config == null)
            {
                return false;
            }

            // Only the id is compared, so the containing collection can find an entry by id
            // through this equality.
            return Id.Equals(config.Id);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }

        #region IApplicationIdConfiguration Members
        public MusicApplicationIds Id
        {
            get
            {
                // This Enum.Parse overload is case-sensitive, and an unknown name throws.
                return (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), m_configurationNode.GetVariable("@ref"));
            }
        }
        #endregion

    }
}
