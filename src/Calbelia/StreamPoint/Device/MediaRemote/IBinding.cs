using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This is a binding as understand by the media remote.
	/// </summary>
	public interface IBinding
	{
		/// <summary>
		/// Gets the code of the hardware event.
		/// </summary>
		byte HardwareEvent {get;}

		/// <summary>
		/// Gets the actions of the binding.
		/// This is the actual array of actions used as the one returned by <code>IBinding.Actions</code>, not a copy.
		/// </summary>
		IAction[] Actions {get;}

		/// <summary>
		/// Gets the memory object of the binding
		/// </summary>
		IBindingMemoryObject MemoryObject {get;}
	}
}
