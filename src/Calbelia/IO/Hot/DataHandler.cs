namespace Calbelia.IO
{
	/// <summary>
	/// Receives data from a device.
	/// </summary>
	public delegate void DataHandler(byte[] data);
}
