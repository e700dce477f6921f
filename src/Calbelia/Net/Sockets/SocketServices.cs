using System.Net.Sockets;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Net.Sockets
{
	/// <summary>
	/// Handles a socket failure of a call to another process (the peer is gone or unreachable):
	/// it is reported in the log with its error code, and the caller goes on.
	/// </summary>
	public sealed class SocketServices
	{
		private static Log Log = new Log();

		private SocketServices() {}

		public static void Process(SocketException e)
		{
			Log.Warning("Socket error {0} ({1}): {2}", e.ErrorCode, e.SocketErrorCode, e.Message);
		}
	}
}
