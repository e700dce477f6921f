using System;

namespace Calbelia.StreamPoint.EventHandling
{
	/// <summary>
	/// Marks an event, naming the region of the program whose handlers serve it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Event | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class EventHandlerAttribute : Attribute
	{
		private string m_region;

		public EventHandlerAttribute()
		{
		}

		public string Region
		{
			get { return m_region; }
			set { m_region = value; }
		}
	}
}
