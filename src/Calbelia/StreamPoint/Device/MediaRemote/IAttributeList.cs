using System.Collections;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface defines an exhaustive collection of <see cref="IAttribute"/>.
	/// </summary>
	/// <remarks>
	/// An attribute list
	/// an implementation of <see cref="IEnumerable"/>.
	/// </remarks>
	public interface IAttributeList : IEnumerable
	{
		/// <summary>
		/// Gets the number of parameters in this collection.
		/// </summary>
		int Count{get;}

		/// <summary>
		/// Gets the indexth <see cref="IAttribute"/> of this collection.
		/// </summary>
		IAttribute this[int index] {get;}

		/// <summary>
		/// Converts this <see cref="IBindingList"/> to an array containing all of its <see cref="IAttribute"/>.
		/// </summary>
		/// <returns>The resulting array of <see cref="IAttribute"/>.</returns>
		IAttribute[] ToArray();

		/// <summary>
		/// Checks whether the collection contains the provided <see cref="IAttribute"/>.
		/// </summary>
		/// <param name="attribute">The <see cref="IAttribute"/> to check.</param>
		bool Contains(IAttribute attribute);

		/// <summary>
		/// Checks whether the collection contains an <see cref="IAttribute"/> with the provided key.
		/// </summary>
		/// <param name="attributeKey">The key of the <see cref="IAttribute"/> to look for.</param>
		bool Contains(byte attributeKey);

		/// <summary>
		/// Get the index of the provided <see cref="IAttribute"/> if it is in the collection.
		/// </summary>
		/// <param name="attribute">The <see cref="IAttribute"/> to get the index from.</param>
		/// <returns>The index of the parameter if it is in the collection, -1 otherwise.</returns>
		int IndexOf(IAttribute attribute);

		/// <summary>
		/// Add an <see cref="IAttribute"/> to the end of the collection
		/// if it is not already in it.
		/// </summary>
		/// <param name="attribute">The <see cref="IAttribute"/> to be added to the end of the collection.</param>
		/// <returns>The index at which the <see cref="IAttribute"/> has been added.</returns>
		int Add(IAttribute attribute);

		/// <summary>
		/// Add the given <see cref="IAttribute"/> array to the end of the collection.
		/// </summary>
		/// <param name="attributes">The attribute array to be added to the end of the list.</param>
		void AddRange(IAttribute[] attributes);

		/// <summary>
		/// Insert an <see cref="IAttribute"/> in the collection at the specified index.
		/// If the collection already contains this <see cref="IAttribute"/>, it will
		/// be moved to the index.
		/// </summary>
		/// <param name="index">The index that has to be set to the value.</param>
		/// <param name="attribute">The <see cref="IAttribute"/> to insert in this collection.</param>
		void Insert(int index, IAttribute attribute);

		/// <summary>
		/// Remove the <see cref="IAttribute"/> from the collection if it is contained.
		/// </summary>
		/// <param name="attribute">The <see cref="IAttribute"/> that has to be removed in this collection.</param>
		void Remove(IAttribute attribute);

		/// <summary>
		/// Removes the index-th <see cref="IAttribute"/> in the collection.
		/// </summary>
		/// <param name="index">The index of the <see cref="IAttribute"/> that has to be removed in this collection.</param>
		void RemoveAt(int index);

		/// <summary>
		/// Clears the binding list.
		/// </summary>
		void Clear();

		/// <summary>
		/// Gets the memory object that represents this collection.
		/// </summary>
		IMemoryBlock MemoryObject{ get; }
	}
}
