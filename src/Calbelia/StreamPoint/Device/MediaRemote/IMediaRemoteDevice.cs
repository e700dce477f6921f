using System.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Device.Vmm;


namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface represents a media remote device on the base of a physical layer.
	/// </summary>
	public interface IMediaRemoteDevice : Calbelia.StreamPoint.Device.Core.IDevice
	{
		/// <summary>
		/// Gets the <see cref="IStreamPoint"/> interface implementation instance bound to this device.
		/// </summary>
		IStreamPoint StreamPoint {
			get;
		}

		/// <summary>
		/// Occurs when device capabilities have changed.
		/// </summary>
		event DeviceCapabilitiesChangedEventHandler DeviceCapabilitiesChanged;

		/// <summary>
		/// Provides a handle onto the mis-named class that manages low level communication
		/// </summary>
		IAtlantaMediaRemote AtlantaMediaRemote {
			get;
		}

		/// <summary>
		/// Gets the device's capabilities information.
		/// </summary>
		DeviceCapabilities DeviceCapabilities {
			get;
		}

		/// <summary>
		/// Gets the virtual memory manager.
		/// </summary>
		IVirtualMemoryManagement VirtualMemoryManager {
			get;
		}

		/// <summary>
		/// Gets the physical memory manager.
		/// </summary>
		IPhysicalMemoryManagement PhysicalMemoryManager {
			get;
		}

		/// <summary>
		/// Gets the main index table.
		/// </summary>
		IIndexTable MainIndexTable {
			get;
		}

		/// <summary>
		/// The media remote memory builders
		/// </summary>
		MemoryBuilderSet MemoryBuilders
		{
			get;
		}

		/// <summary>
		/// Functions pass the shared binding lists on the device.
		/// </summary>
		ISharedBindingListSet SharedBindingLists {
			get;
		}

		/// <summary>
		/// Functions pass the dictionares on the device.
		/// </summary>
		Hashtable Dictionaries {
			get;
		}

		/// <summary>
		/// Functions pass the stencil on the device.
		/// </summary>
		IStencilList Stencils {
			get;
		}

		/// <summary>
		/// Functions pass the chracter maps on the device.
		/// </summary>
		ICharacterMapList CharacterMaps {
			get;
		}

		/// <summary>
		/// Functions pass the dynamic menu groups on the device.
		/// </summary>
		IDynamicMenuGroupList DynamicMenuGroups {
			get;
		}

		/// <summary>
		/// The MenuAccelerationFunction object that is used for this device.
		/// </summary>
		MenuAccelerationFunction MenuAccelerationFunction {
			get;
		}

		/// <summary>
		/// Functions pass the menu build info collection on the device.
		/// </summary>
		IMenuBuildInfoCollection MenuBuildInfoCollection {
			// MenuComponentTag removes entries here by menu id when menu items are deleted.
			get;
		}

		/// <summary>
		/// Functions pass the map item Key to menu items hashtable on the device.
		/// </summary>
		Hashtable MapItemKeyToMenuItems {
			// Keys are IKeyedHandle.Key values and each value is an ArrayList of menu items; a key
			// is removed when its list becomes empty.
			get;
		}

		/// <summary>
		/// Gets or sets the device's keypad backlight.
		/// </summary>
		string KeypadBacklight {get; set;}

		/// <summary>
		/// Gets or sets the device's LCD display light duration.
		/// </summary>
		string LcdDisplayLightDuration {get; set;}

		/// <summary>
		/// Gets or sets the device's LCD contrast.
		/// </summary>
		string Contrast {get; set;}

		/// <summary>
		/// Gets or sets the device's sleep timeout.
		/// </summary>
		string SleepTimeout {get; set;}

		/// <summary>
		/// The log of transfers to the device; it can be replaced at run time.
		/// </summary>
		ITransferLog TransferLog{ get; set; }

        //SP 31001
        //Added event occured when the pagefault is already processed by the communication thread. In this case the retransfer of memory object shouldn't be executed because the object has been written to the right virtual address by the communication thread
        event PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessed;

    }
}
