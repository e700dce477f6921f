/*
 * Contract for an enumerable set of sources keyed by string, readable by key or by position, with
 * a snapshot of the keys; SourceCollection implements it over a Hashtable.
 */
using System.Collections;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// ISourceCollection
	//--------------------------------------------------------------------------------
	public interface ISourceCollection : IEnumerable
	{
		// Properties
		//-------------------------------
		ISource this[string key]{ get; }
		ISource this[int index]{ get; }
		int Count{ get; }
		string[] Keys{ get; }

		// Methods
		//-------------------------------
		bool Contains(string key);
		void Clear();
		void Add(string key, ISource source);
		void Remove(string key);
	}
}
