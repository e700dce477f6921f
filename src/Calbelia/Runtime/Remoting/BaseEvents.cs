namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Events that every sender may raise; their ids are negative, apart from the ids of each
	/// sender's own events.
	/// </summary>
	public enum BaseEvents
	{
		PostConsoleDisconnect = -1,
		Disposing = -2
	}
}
