using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Source.Music.Applications;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// Ids of the remote events that clients subscribe to by number (EventReceiver.AddEvent).
	/// </summary>
	public sealed class EventIds
	{
		private EventIds() {}

		public const int Disposing = (int)BaseEvents.Disposing;
		public const int ServerDisposed = (int)BaseEvents.ServerDisposed;

		public const int MediaError = (int)WMPPlayerServerEvents.Error;
		public const int MediaFinished = (int)WMPPlayerServerEvents.Finished;
		public const int OnStreaming = (int)WMPPlayerServerEvents.Streaming;
	}
}
