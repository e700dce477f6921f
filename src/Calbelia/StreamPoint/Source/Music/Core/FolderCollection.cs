/*
 * Keeps Folder objects in a hashtable keyed by path, in step with an
 * IFolderConfigurationCollection. The constructor builds one Folder per existing configuration
 * entry. Add creates the configuration entry first and wraps the result; Remove drops the folder
 * and then the configuration entry. Both raise Changed only once both stores agree. Lookups go by
 * exact path string, and enumeration and Paths follow the hashtable's order, which is unspecified.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;
    using System.Collections;

    using Calbelia.Diagnostics.DesignByContract;

    using Calbelia.StreamPoint.Base;

    #endregion Using Directives

    public class FolderCollection : IFolderCollection
    {
        #region Construction

        public FolderCollection(IFolderConfigurationCollection configuration)
        {
            Require.IsNotNull(configuration);

            m_configuration = configuration;
            m_folders       = new Hashtable();

            foreach (IFolderConfiguration itemConfiguration in configuration)
            {
                Folder itemInfo = new Folder(itemConfiguration);
                // Hashtable.Add throws on a repeated path, so two configuration entries with the
                // same path make construction fail.
                m_folders.Add(itemInfo.Path, itemInfo);
            }
        }

        #endregion Construction

        #region IFolderCollection Interface

        public int Count
        {
            get { return m_folders.Count; }
        }

        //-----------------------------------------------------------------

        public bool Contains(string path)
        {
            Require.IsNotEmpty(path);

            return m_folders.Contains(path);
        }

        //-----------------------------------------------------------------

        public IFolder this[string path]
        {
            get
            {
                Require.IsNotEmpty(path);

                // The hashtable yields null for a path it lacks, so an unknown path returns null
                // rather than throwing.
                return m_folders[path] as IFolder;
            }
        }

        //-----------------------------------------------------------------

        public string[] Paths
        {
            get
            {
                ArrayList list = new ArrayList(m_folders.Keys);
                // Builds a fresh array on each call, so changing it does not touch the collection.
                return list.ToArray(typeof (string)) as string[];
            }
        }

        //-----------------------------------------------------------------

        public void Add(string path)
        {
            Require.IsFalse(Contains(path), string.Format("{0}", path), typeof (ExistingItemException));

            // The folder is keyed by the Path of the configuration returned here, and that key is
            // what later Contains, indexer and Remove calls look up.
            IFolderConfiguration configuration = m_configuration.Add(path);
            IFolder              info          = new Folder(configuration);
            m_folders.Add(info.Path, info);

            RaiseChanged();
        }

        //-----------------------------------------------------------------

        public void Remove(string path)
        {
            Require.IsTrue(Contains(path), string.Format("{0}", path), typeof (InexistentItemException));

            m_folders.Remove(path);
            m_configuration.Remove(path);

            RaiseChanged();
        }

        //-----------------------------------------------------------------

        public IEnumerator GetEnumerator()
        {
            return m_folders.Values.GetEnumerator();
        }

        //-----------------------------------------------------------------

        public event EventHandler Changed;

        //-----------------------------------------------------------------

        protected void RaiseChanged()
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (Changed == null)
            {
                return;
            }

            Changed(this, EventArgs.Empty);
        }

        #endregion IFolderCollection Interface

        #region Private members

        private IFolderConfigurationCollection m_configuration;
        private Hashtable                      m_folders;

        #endregion Private members
    }
}
