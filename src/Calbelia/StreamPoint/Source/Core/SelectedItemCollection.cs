/*
 * Concrete item collection whose Add appends a SelectedItem to the shared list without checking
 * for null or duplicates.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// SelectedItemCollection
	//--------------------------------------------------------------------------------
	public class SelectedItemCollection : ItemCollection, IItemCollection
	{
		public void Add(SelectedItem item)
		{
			m_items.Add(item);
		}
	}
}
