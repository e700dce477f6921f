namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IItem.
	/// </summary>
	public interface IItem : IPropertyCollection
	{
		/// <summary>
		/// The handler that receives commands aimed at this item.
		/// </summary>
		IHandle Handle  { get; }
	}
}
