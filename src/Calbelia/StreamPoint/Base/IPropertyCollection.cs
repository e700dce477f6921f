namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IPropertyCollection.
	/// </summary>
	public interface IPropertyCollection
	{
		/// <summary>
		/// Properties are stored as strings under string keys and can be written back.
		/// </summary>
		string this[string key] { get; set; }
	}
}
