namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// The sponsor of the remote objects that this process holds. A published object lives as long
	/// as its process (EventSenderBase gives it no lease), so no lease of it is renewed from here
	/// and releasing one leaves nothing to stop.
	/// </summary>
	public sealed class ClientSponsor
	{
		private ClientSponsor() {}

		public static void Release(object remoteObject)
		{
		}
	}
}
