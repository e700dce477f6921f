namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An object whose events are numbered and reach subscribers in any process (EventReceiver).
	/// </summary>
	public interface IEventSender
	{
		void SubscribeEvent(int id, Delegates.RemoteEvent handler);

		void UnsubscribeEvent(int id, Delegates.RemoteEvent handler);

		string FormatEvent(int eventId);
	}
}
