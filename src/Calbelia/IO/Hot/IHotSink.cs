namespace Calbelia.IO
{
	/// <summary>
	/// Where a HotStream writes the bytes it sends: the device's Hot channel.
	/// </summary>
	public interface IHotSink
	{
		void HotWrite(byte[] data, int offset, int count, int timeout);
	}
}
