namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An object that lives in one process and is reached from others through a proxy.
	/// </summary>
	public interface IRemoteObject
	{
	}
}
