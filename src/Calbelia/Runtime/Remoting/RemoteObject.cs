using System;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An object served to other processes that sends no events; it lives as long as its process.
	/// </summary>
	public class RemoteObject : MarshalByRefObject, IRemoteObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
