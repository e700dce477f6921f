/*
 * Contract for a provider tied to one source that lists the property names it exposes and answers
 * a Query with a collection of items.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// IDataProvider
	//--------------------------------------------------------------------------------
	public interface IDataProvider
	{
		// Properties
		//-------------------------------
		ISource Source { get; }
		string[] PropertyNames { get; }

		// Methods
		//-------------------------------
		IItemCollection SelectItems(Query query);
	}
}
