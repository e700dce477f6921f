using System;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An object handed by reference to the other processes; it lives as long as its process.
	/// </summary>
	public class RemoteObject : MarshalByRefObject, IRemoteObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
