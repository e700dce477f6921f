/*
 * Contract for an enumerable set of data providers keyed by string, readable by key or by
 * position, with Add, Remove, Contains and Clear; DataProviderCollection implements it over a
 * Hashtable.
 */
using System.Collections;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// IDataProviderCollection
	//--------------------------------------------------------------------------------
	public interface IDataProviderCollection : IEnumerable
	{
		// Properties
		//-------------------------------
		IDataProvider this[string key]{ get; }
		IDataProvider this[int index]{ get; }
		int Count{ get; }

		// Methods
		//-------------------------------
		bool Contains(string key);
		void Clear();
		void Add(string key, IDataProvider dataProvider);
		void Remove(string key);
	}
}
