using System;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Keeps alive the leases of the remote objects that this process holds, until Release.
	/// </summary>
	public sealed class ClientSponsor
	{
		private ClientSponsor() {}

		private static System.Runtime.Remoting.Lifetime.ClientSponsor s_sponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();

		public static void Register(object remoteObject)
		{
			MarshalByRefObject obj = remoteObject as MarshalByRefObject;
			if (obj != null)
				s_sponsor.Register(obj);
		}

		public static void Release(object remoteObject)
		{
			MarshalByRefObject obj = remoteObject as MarshalByRefObject;
			if (obj != null)
				s_sponsor.Unregister(obj);
		}
	}
}
