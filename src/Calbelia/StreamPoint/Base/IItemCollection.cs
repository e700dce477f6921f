namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for ItemCollection.
	/// </summary>
	public interface IItemCollection : System.Collections.IEnumerable, ICancelable
	{
		int Count { get; }
		/// <summary>
		/// Reads by position, from 0 to Count-1.
		/// </summary>
		IItem GetItem(int index);
		/// <summary>
		/// The criteria text is read by the implementation.
		/// </summary>
		void Sort(string sortCriteria); 
	}
}
