/*
 * Wraps one Folder XML element and exposes its path attribute with environment variables expanded.
 * Two instances are equal when their expanded paths are equal.
 */
using System;

using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class XmlFolderConfiguration : IFolderConfiguration
    {
        #region Member Data
        private XmlVarNode m_configurationNode;
        #endregion

        #region Constructors
        private XmlFolderConfiguration()
        {
        }

        public XmlFolderConfiguration(XmlVarNode configurationNode)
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

            IFolderConfiguration config = obj as IFolderConfiguration;

            if (config == null)
            {
                return false;
            }

            // string equality is ordinal and case-sensitive, so paths that differ only in letter
            // case or a trailing separator are not equal.
            return this.Path.Equals(config.Path);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }

        #region IFolderConfiguration Members

        public string Path
        {
            get
            {
                // Expanded on every read. Example: %USERPROFILE%\Music becomes the current user's
                // profile folder followed by \Music, while variables that are not defined stay as
                // written.
                return Environment.ExpandEnvironmentVariables(m_configurationNode.GetVariable("@path"));
            }
        }

        #endregion
    }
}
