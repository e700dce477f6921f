#region System
using System.Collections;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface defines an exhaustive collection of <see cref="DynamicMenuGroup"/>.
	/// </summary>
	/// <remarks>
	/// A shared binding list map is an implementation of <see cref="IEnumerable"/>
	/// </remarks>
	public interface IDynamicMenuGroupList : IEnumerable
	{
		/// <summary>
		/// Gets the number of <see cref="DynamicMenuGroup"/> in the map.
		/// </summary>
		int Count{get;}

		/// <summary>
		/// Checks whether the map contains the provided <see cref="IDynamicMenuGroupList"/>.
		/// </summary>
		/// <param name="dynamicMenuGroup">The <see cref="DynamicMenuGroup"/> to seek.</param>
		bool Contains(DynamicMenuGroup dynamicMenuGroup);

		/// <summary>
		/// Checks whether the map contains a dyanamic group with the provided dynamic menu group id.
		/// </summary>
		/// <param name="menuId">The menu id of the <see cref="DynamicMenuGroup"/> to seek.</param>
		/// <param name="groupId">The group id of the <see cref="DynamicMenuGroup"/> to seek.</param>
		bool Contains(string menuId, string groupId);

		/// <summary>
        /// Gets an <see cref="IDynamicMenuGroupList"/> of all dynamic menu groups for a menu with the provided menu id.
		/// </summary>
		/// <param name="menuId">The menu id of the <see cref="DynamicMenuGroup"/> to get.</param>
        /// <returns>An <see cref="IDynamicMenuGroupList"/> of all dynamic menu groups for a menu with the provided menu id.</returns>
        IDynamicMenuGroupList GetItems(string menuId);

		/// <summary>
        /// Gets the <see cref="DynamicMenuGroup"/> for a menu/group with the provided ids.
		/// </summary>
		/// <param name="menuId">The menu id of the <see cref="DynamicMenuGroup"/> to get.</param>
		/// <param name="groupId">The group id of the <see cref="DynamicMenuGroup"/> to get.</param>
        /// <returns>The <see cref="DynamicMenuGroup"/> for a menu/group with the provided ids.</returns>
		DynamicMenuGroup GetItem(string menuId, string groupId);

		/// <summary>
		/// Adds a new <see cref="DynamicMenuGroup"/> to the map.
		/// </summary>
		/// <param name="dynamicMenuGroup">The <see cref="DynamicMenuGroup"/> to add to the map.</param>
		void Add(DynamicMenuGroup dynamicMenuGroup);

		/// <summary>
		/// Removes a <see cref="DynamicMenuGroup"/> from the map.
		/// </summary>
		/// <param name="dynamicMenuGroup">The <see cref="DynamicMenuGroup"/> to remove from the map.</param>
		void Remove(DynamicMenuGroup dynamicMenuGroup);

		/// <summary>
		/// Clears all the <see cref="DynamicMenuGroup"/> in the map.
		/// </summary>
		void Clear();
	}
}
