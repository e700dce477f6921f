using System.Collections;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface defines an exhaustive collection of <see cref="ISharedBindingList"/>.
	/// </summary>
	/// <remarks>
	/// A shared binding list map is an implementation of <see cref="IEnumerable"/>
	/// </remarks>
	public interface ISharedBindingListSet : IEnumerable
	{
		/// <summary>
		/// Gets the number of <see cref="ISharedBindingList"/> in the map.
		/// </summary>
		int Count{get;}

		/// <summary>
		/// Gets the <see cref="ISharedBindingList"/> for the provided id.
		/// </summary>
		/// <param name="id">The id of the <see cref="ISharedBindingList"/> to get.</param>
		ISharedBindingList this[string id]{get;}

		/// <summary>
		/// Checks whether the map contains the provided <see cref="ISharedBindingList"/>.
		/// </summary>
		/// <param name="bindingList">The <see cref="ISharedBindingList"/> to seek.</param>
		bool Contains(ISharedBindingList bindingList);

		/// <summary>
		/// Checks whether the map contains a binding list with the provided id.
		/// </summary>
		/// <param name="id">The id of the <see cref="ISharedBindingList"/> to seek.</param>
		bool Contains(string id);

		/// <summary>
		/// Adds a new <see cref="ISharedBindingList"/> to the map.
		/// </summary>
		/// <param name="bindingList">The <see cref="ISharedBindingList"/> to add to the map.</param>
		void Add(ISharedBindingList bindingList);

		/// <summary>
		/// Removes a <see cref="ISharedBindingList"/> from the map.
		/// </summary>
		/// <param name="id">The id of the <see cref="ISharedBindingList"/> to remove from the map.</param>
		void Remove(string id);

		/// <summary>
		/// Clears all the <see cref="ISharedBindingList"/> in the map.
		/// </summary>
		void Clear();
	}
}
