namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An object whose events are numbered and reach subscribers in any process (EventReceiver).
	/// </summary>
	public interface IEventSender
	{
		/// <summary>Adds a handler of the event; the sender may at once tell it of a state already reached.</summary>
		void SubscribeEvent(int id, Delegates.RemoteEvent handler);

		void UnsubscribeEvent(int id, Delegates.RemoteEvent handler);

		/// <summary>Whether the event has a subscriber.</summary>
		bool HasEvent(int id);

		/// <summary>The name of an event id, for logs.</summary>
		string FormatEvent(int eventId);
	}
}
