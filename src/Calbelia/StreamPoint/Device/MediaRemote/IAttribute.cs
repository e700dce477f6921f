using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This is an attribute as understand by the media remote (can be formatted is its needed).
	/// </summary>
	public interface IAttribute
	{
		/// <summary>
		/// Gets the key of the attribute.
		/// </summary>
		byte Key {get;}

		/// <summary>
		/// Gets the value of the attribute.
		/// </summary>
		object Value {get;}

		/// <summary>
		/// Gets the memory object associated to this attribute.
		/// </summary>
		IAttributeMemoryObject MemoryObject {get;}
	}
}
