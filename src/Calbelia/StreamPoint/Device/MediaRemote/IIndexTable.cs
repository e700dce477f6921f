using Calbelia.Menu;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This represents the index table on the media remote.
	/// </summary>
	/// <remarks>
	/// The index table is the root node of the memory physical layout. It links to the different sections
	/// of the device, being: the root menu, the permanent bindings and the character maps.
	/// </remarks>
	public interface IIndexTable
	{
		/// <summary>
		/// Gets/sets the root menu.
		/// </summary>
		IRootMenu RootMenu {
			get;
			set;
		}

		/// <summary>
		/// Gets/sets the permanent bindings.
		/// </summary>
		IBindingList PermanentBindings {
			get;
			set;
		}

		/// <summary>
		/// Gets/sets the character map.
		/// </summary>
		ICharacterMapResource CharacterMap {
			get;
			set;
		}

		/// <summary>
		/// The memory object of the index table, the root of the device memory layout.
		/// </summary>
		IIndexTableMemoryObject MemoryObject { get; }
	}
}
