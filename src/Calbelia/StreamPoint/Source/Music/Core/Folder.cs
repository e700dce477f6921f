/*
 * Wraps one folder configuration and presents its path as the folder's identity. Path is read from
 * the configuration on each access rather than stored. Equals and GetHashCode both rest on that
 * path, so two Folder objects built over different configuration objects with the same path
 * compare equal and hash alike.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;

    using Calbelia.Diagnostics.DesignByContract;

    #endregion Using directives

    public class Folder : IFolder
    {
        #region Construction

        public Folder(IFolderConfiguration configuration)
        {
            m_configuration = configuration;
        }

        #endregion Construction

        #region Object overrides

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            // Any IFolder implementation can match, not only Folder; only the paths are compared,
            // case-sensitively, with string equality.
            IFolder folder = obj as IFolder;

            if (folder == null)
            {
                return false;
            }

            return Path.Equals(folder.Path);
        }

        //-----------------------------------------------------------------

        public override int GetHashCode()
        {
            // Follows the path equality above.
            return Path == null ? 0 : Path.GetHashCode();
        }

        //-----------------------------------------------------------------

        public override string ToString()
        {
            return string.Format("[Folder, Path={0}]", Path);
        }

        #endregion Object overrides

        #region IFolder interface

        public IFolderConfiguration Configuration
        {
            get { return m_configuration; }
        }

        //-----------------------------------------------------------------

        public string Path
        {
            get { return m_configuration.Path; }
        }

        #endregion IFolder interface

        #region Private members

        /// <summary>
        /// Set once by the constructor; Path and Configuration both read through it.
        /// </summary>
        private IFolderConfiguration m_configuration;

        #endregion Private members
    }
}
