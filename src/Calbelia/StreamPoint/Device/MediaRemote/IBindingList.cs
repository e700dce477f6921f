using System.Collections;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface defines an exhaustive collection of <see cref="IBinding"/>.
	/// </summary>
	/// <remarks>
	/// A binding list.
	/// an implementation of <see cref="IEnumerable"/>.
	/// </remarks>
	public interface IBindingList : IEnumerable
	{
		/// <summary>
		/// Gets the number of bindings in this collection.
		/// </summary>
		int Count{get;}

		/// <summary>
		/// Gets the indexth <see cref="IBinding"/> of this collection.
		/// </summary>
		IBinding this[int index] {get;}

		/// <summary>
		/// Converts the <see cref="IBindingList"/> to an array containing all of its <see cref="IBinding"/>.
		/// </summary>
		/// <returns>The resulting array of <see cref="IBinding"/>.</returns>
		IBinding[] ToArray();

		/// <summary>
		/// Checks whether the collection contains the provided <see cref="IBinding"/>.
		/// </summary>
		/// <param name="binding">The <see cref="IBinding"/> to check.</param>
		bool Contains(IBinding binding);

		/// <summary>
		/// Gets the index of the provided <see cref="IBinding"/> if it is in the collection.
		/// </summary>
		/// <param name="binding">The <see cref="IBinding"/> to get the index from.</param>
		/// <returns>
		/// The index of the parameter if it is in the collection, -1 otherwise.
		/// </returns>
		int IndexOf(IBinding binding);

		/// <summary>
		/// Adds an <see cref="IBinding"/> to the end of the collection
		/// if it is not already in it.
		/// </summary>
		/// <param name="binding">The <see cref="IBinding"/> to be added to the end of the collection.</param>
		/// <returns>The index at which the <see cref="IBinding"/> has been added.</returns>
		/// <exception cref="System.ArgumentException">
		/// If an <see cref="IBinding"/> with the same hardware code already exists .
		/// </exception>
		int Add(IBinding binding);

		/// <summary>
		/// Add the given <see cref="IBinding"/> array to the end of the collection.
		/// </summary>
		/// <param name="bindings">The binding array to be added to the end of the collection.</param>
		/// <exception cref="System.ArgumentException">
		/// If an <see cref="IBinding"/> with the same hardware code already exists .
		/// </exception>
		void AddRange(IBinding[] bindings);

		/// <summary>
		/// Inserts a <see cref="IBinding"/> in the collection at the specified index.
		/// </summary>
		/// <param name="index">The index that has to be set to the value.</param>
		/// <param name="binding">The <see cref="IBinding"/> to insert in this collection.</param>
		void Insert(int index, IBinding binding);

		/// <summary>
		/// Removes the <see cref="IBinding"/> from the collection if it is contained.
		/// </summary>
		/// <param name="binding">The <see cref="IBinding"/> that has to be removed in this collection.</param>
		void Remove(IBinding binding);

		/// <summary>
		/// Removes the index-th <see cref="IBinding"/> in the collection.
		/// </summary>
		/// <param name="index">The index of the <see cref="IBinding"/> that has to be removed in this collection.</param>
		void RemoveAt(int index);

		/// <summary>
		/// Clears the binding list.
		/// </summary>
		void Clear();

		/// <summary>
		/// Gets whether the binding list corresponds to the private bindings.
		/// </summary>
		/// <value>
		/// <code>true</code> if the corresponding binding list contains private bindings, 
		/// <code>false</code> if it contains public bindings.
		/// </value>
		bool IsPrivate {get;}

		/// <summary>
		/// Gets the next binding list in the hierarchy.
		/// </summary>
		/// <value>
		/// The next binding list in the hierarchy if there is one, <code>null</code> otherwise.
		/// If <code>IBindingList</code> is private, the next binding list is public (and conversely).
		/// </value>
		IBindingList NextBindingList{get;}

		/// <summary>
		/// Gets the first non empty binding list in the upper hierarchy.
		/// </summary>
		IBindingList FirstNotEmptyBindingList{get;}

		/// <summary>
		/// The memory block that holds this binding list on the device.
		/// </summary>
		IMemoryBlock MemoryObject { get; }
	}
}
