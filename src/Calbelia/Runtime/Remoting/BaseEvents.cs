namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Events that every sender may raise; their ids are negative, apart from the ids of each
	/// sender's own events.
	/// </summary>
	public enum BaseEvents
	{
		PostConsoleDisconnect = -1,
		/// <summary>The sender starts being disposed.</summary>
		Disposing = -2,
		/// <summary>A published object is withdrawn from its clients (its server ends).</summary>
		ServerDisposed = -3
	}
}
