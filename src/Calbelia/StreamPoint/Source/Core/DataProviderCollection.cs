/*
 * Keeps data providers in a Hashtable keyed by non-empty string, with Require checks that reject
 * adding a duplicate key or removing an absent one; providers can be read by key or by position,
 * and enumeration yields the providers, not the keys.
 */
using System.Collections;
using Calbelia;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// DataProviderCollection
	//--------------------------------------------------------------------------------
	public class DataProviderCollection : IDataProviderCollection
	{
		// Properties
		//-------------------------------
		public IDataProvider this[string key]
		{
			get
			{ 
				Require.IsNotEmpty(key, "key");
				// An absent key yields null from the Hashtable rather than an exception.
				return m_dataProviders[key] as IDataProvider;
			}
		}
		public IDataProvider this[int index]
		{
			get
			{ 
				Require.InRange(index, "index", 0, Count - 1);
				// Each call copies all values into a new list, so lookup by index costs time in
				// proportion to Count, and positions follow the Hashtable's internal order, which
				// can shift after any Add or Remove.
				ArrayList alist = new ArrayList(m_dataProviders.Values);
				return alist[index] as IDataProvider;
			}
		}
		public int Count
		{
			get{ return m_dataProviders.Count; }
		}

		// Methods
		//-------------------------------
		public bool Contains(string key)
		{
			Require.IsNotEmpty(key, "key");
			return m_dataProviders.ContainsKey(key);
		}
		public void Clear()
		{
			m_dataProviders.Clear();
		}
		public void Add(string key, IDataProvider dataProvider)
		{
			Require.IsNotEmpty(key, "key");
			Require.IsNotNull(dataProvider, "dataProvider");
			Require.IsTrue(! Contains(key), string.Format("DataProvider with key : '{0}' already exists", key), typeof(ExistingItemException));
			m_dataProviders.Add(key, dataProvider);
		}
		public void Remove(string key)
		{
			Require.IsNotEmpty(key, "key");
			Require.IsTrue(Contains(key), string.Format("DataProvider with key '{0}' does not exist", key), typeof(InexistentItemException));
			m_dataProviders.Remove(key);
		}
		public IEnumerator GetEnumerator()
		{
			return m_dataProviders.Values.GetEnumerator();
		}

		// Data members
		//-------------------------------
		private Hashtable m_dataProviders; // string key, IDataProvider

		// Construction
		//-------------------------------
		public DataProviderCollection()
		{
			m_dataProviders = new Hashtable();
		}
	}
}
