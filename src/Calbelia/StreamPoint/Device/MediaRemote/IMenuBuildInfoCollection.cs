using System.Collections;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This collection contains instances of <see cref="IMenuBuildInfo"/> objects.
	/// </summary>
	/// <remarks>
	/// This collection is an exhaustive collection of no more than 256 <see cref="IMenuBase"/> objects.
	/// It uses the ID of the objects as a unique criterion. The 
	/// implementation of <see cref="IMenuBuildInfoCollection"/> is dedicated to device export.
	/// <para>See <see cref="IMenuBuildInfo"/>.</para>
	/// </remarks>
	public interface IMenuBuildInfoCollection : IEnumerable
	{
		/// <summary>
		/// Checks whether this collection contains an <see cref="IMenuBase"/> with a 
		/// provided ID.
		/// </summary>
		/// <param name="id">The ID of the object to seek.</param>
		bool Contains(string id);
		/// <summary>
		/// Gets/sets the object for the ID provided.
		/// </summary>
		/// <param name="id">The ID of the object to set/get.</param>
		/// <exception cref="System.ArgumentException">Invalid ID.</exception>
		IMenuBuildInfo this[string id] {
			// Ids are unique, and the collection holds no more than 256 entries.
			get;
			set;
		}

		/// <summary>
		/// Removes a provided <cref="IMenuBase"/> from the collection.
		/// </summary>
		/// <param name="id">The ID of the object to remove.</param>
		void Remove(string id);

		/// <summary>
		/// Clears all the <cref="IMenuBase"/> in the collection.
		/// </summary>
		void Clear();
	}
}
