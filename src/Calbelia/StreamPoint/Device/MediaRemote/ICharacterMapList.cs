#region System
using System.Collections;
#endregion

#region Calbelia
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface defines an exhaustive collection of <see cref="ICharacterMapResource"/>.
	/// </summary>
	/// <remarks>
	/// A character map list is an implementation of <see cref="IEnumerable"/>.
	/// </remarks>
	public interface ICharacterMapList : IEnumerable
	{
		/// <summary>
		/// Gets the number of items in the character map list.
		/// </summary>
		int Count {get;}

		/// <summary>
		/// Checks whether this collection contains a character map with the provided character map's id.
		/// </summary>
		/// <param name="characterMapId">The character map's id to seek.</param>
		bool Contains(string characterMapId);

		/// <summary>
		/// Gets the character map with the provided id.
		/// </summary>
		/// <param name="characterMapId">The id of the character map to get.</param>
		/// <returns>The character map with the provided id, if it exists, null otherwise.</returns>
		ICharacterMapResource this[string characterMapId]{get;}

		/// <summary>
		/// Checks whether this collection contains the provided character map.
		/// </summary>
		/// <param name="characterMap">The character map to seek.</param>
		bool Contains(ICharacterMapResource characterMap);

		/// <summary>
		/// Adds a new character map to the list.
		/// </summary>
		/// <param name="characterMap">The character map to add to the list.</param>
		void Add(ICharacterMapResource characterMap);

		/// <summary>
		/// Removes a character map from the list.
		/// </summary>
		/// <param name="characterMap">The character map to remove from the list.</param>
		void Remove(ICharacterMapResource characterMap);

		/// <summary>
		/// Clears all character maps from the list.
		/// </summary>
		void Clear();
	}
}
