/*
 * Holds sources in a Hashtable keyed by non-empty string, with Require checks that reject adding a
 * duplicate key or removing an absent one; sources can be read by key or by position, and
 * enumeration yields the sources, not the keys.
 */
using System;
using System.Collections;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// SourceCollection
	//--------------------------------------------------------------------------------
	public class SourceCollection : ISourceCollection
	{
		// Properties
		//-------------------------------
		public ISource this[string key]
		{
			get
			{ 
				Require.IsNotEmpty(key, "key");
				// An absent key yields null rather than an exception.
				return m_sources[key] as ISource;
			}
		}
		public ISource this[int index]
		{
			get
			{ 
				Require.InRange(index, "index", 0, Count - 1);
				// Each call copies all values into a new list, costing time in proportion to
				// Count; positions follow the Hashtable's internal order, which can change after
				// Add or Remove.
				ArrayList alist = new ArrayList(m_sources.Values);
				return alist[index] as ISource;
			}
		}
		public int Count
		{
			get{ return m_sources.Count; }
		}

		// Methods
		//-------------------------------
		public bool Contains(string key)
		{
			Require.IsNotEmpty(key, "key");
			return m_sources.ContainsKey(key);
		}
		public string[] Keys
		{
			get
			{ 
				// The Hashtable lists keys in the same order as its values, so Keys[i] names
				// this[i] while the table is unchanged.
				ICollection sources = m_sources.Keys;
				string[] keys = new string[sources.Count];
				sources.CopyTo(keys, 0);
				return keys;
			}
		}
		public void Clear()
		{
			m_sources.Clear();
		}
		public void Add(string key, ISource source)
		{
			Require.IsNotEmpty(key, "key");
			Require.IsNotNull(source, "source");
			Require.IsTrue(! Contains(key), string.Format("Source with key : '{0}' already exists", key), typeof(ExistingItemException));
			m_sources.Add(key, source);
		}
		public void Remove(string key)
		{
			Require.IsNotEmpty(key, "key");
			Require.IsTrue(Contains(key), string.Format("Source with key '{0}' does not exist", key), typeof(InexistentItemException));
			m_sources.Remove(key);
		}
		public IEnumerator GetEnumerator()
		{
			return m_sources.Values.GetEnumerator();
		}

		// Data members
		//-------------------------------
		private Hashtable m_sources; // string key, ISource source

		// Construction
		//-------------------------------
		public SourceCollection()
		{
			m_sources = new Hashtable();
		}
	}
}
