namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface represents a shared binding list.
	/// </summary>
	/// <remarks>
	/// A shared binding list is a <see cref="IBindingList"/> that can be shared between multiple binding lists.
	/// </remarks>
	public interface ISharedBindingList : IBindingList
	{
		/// <summary>
		/// Gets the id of the binding list.
		/// </summary>
		string Id{get;}
	}
}
