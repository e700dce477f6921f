namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This is an attribute with a cardinal as understand by the media remote.
	/// </summary>
	public interface IAttributeWithCardinal : IAttribute
	{
		/// <summary>
		/// Gets the format of the attribute.
		/// </summary>
		string Format{get;}

		/// <summary>
		/// Gets the cardinal of the attribute.
		/// </summary>
		int Cardinal{get;}
	}
}
