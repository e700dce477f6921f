namespace Calbelia.Collections
{
	/// <summary>
	/// Tells whether an item matches.
	/// </summary>
	public interface IFilter
	{
		bool Filter(object item);
	}
}
