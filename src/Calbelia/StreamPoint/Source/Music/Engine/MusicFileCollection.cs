/*
 * Holds one MusicFile per configured file type, keyed by type string. Adding or removing a type
 * updates both this map and the underlying configuration collection, and Changed is raised after
 * each change.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    /// <summary>
    /// Represents a collection of music files.
    /// </summary>
    public class MusicFileCollection : IMusicFileCollection
    {
        private IMusicFileConfigurationCollection m_configuration;
        private Hashtable m_musicFiles;

        /// <summary>
        /// Creates multiple instances of <see cref="MusicFile"/>,
        /// based on persisted configuration.
        /// </summary>
        /// <param name="configuration"></param>
        public MusicFileCollection(IMusicFileConfigurationCollection configuration)
        {
            Require.IsNotNull(configuration);

            m_configuration = configuration;
            m_musicFiles = new Hashtable();

            MusicFile musicFile;
            foreach (IMusicFileConfiguration musicFileConfiguration in configuration)
            {
                musicFile = new MusicFile(musicFileConfiguration);
                // Keys are case-sensitive type strings. Two configuration entries with the same
                // type make Hashtable.Add throw. Changed is not raised during construction.
                m_musicFiles.Add(musicFile.Type, musicFile);
            }
        }

        #region IMusicFileCollection Members

        public int Count
        {
            get { return m_musicFiles.Count; }
        }

        public bool Contains(string type)
        {
            Require.IsNotEmpty(type);

			return m_musicFiles.Contains(type);
        }

        public IMusicFile this[string type]
        {
            get
            {
                Require.IsNotEmpty(type);

                // Returns null for an unknown type.
                return m_musicFiles[type] as IMusicFile;
            }
        }

        public void Add(string type)
        {
            Require.IsNotEmpty(type);
            // A type already present is rejected by the contract check, which is given
            // ExistingItemException as its failure type.
            Require.IsFalse(Contains(type), string.Format("{0}", type.ToString()), typeof(ExistingItemException));
            
            // The configuration entry is created first and the new MusicFile wraps it, so Enabled
            // changes made through the file write into that configuration entry.
            IMusicFileConfiguration musicFileConfiguration = m_configuration.Add(type);
            IMusicFile musicFile = new MusicFile(musicFileConfiguration);
            m_musicFiles.Add(type, musicFile);
            RaiseChanged();
        }

        public void Remove(string type)
        {
            Require.IsNotEmpty(type);
            Require.IsTrue(Contains(type), string.Format("{0}", type.ToString()), typeof(InexistentItemException));

			// The type is removed from both the map and the configuration before Changed is
			// raised, so handlers see the updated state.
			m_musicFiles.Remove(type);
            m_configuration.Remove(type);
            RaiseChanged();
        }
		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return this.m_musicFiles.Values.GetEnumerator();
		}
		#endregion

        #region Events
		public event EventHandler Changed;
		protected void RaiseChanged()
        {
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
		}
		#endregion
	}
}
