using System;
using System.Threading;

namespace Calbelia.Threading
{
	/// <summary>
	/// A manual reset event that other holders of the same name share; an empty name gives a
	/// private event.
	/// </summary>
	public class NamedManualResetEvent : EventWaitHandle
	{
		public NamedManualResetEvent(string name, bool initialState)
			: base(initialState, EventResetMode.ManualReset, NameOrNull(name))
		{
		}

		public NamedManualResetEvent(string name, bool initialState, out bool createdNew)
			: base(initialState, EventResetMode.ManualReset, NameOrNull(name), out createdNew)
		{
		}

		/// <summary>
		/// The existing event of that name, or null when none is open.
		/// </summary>
		public static NamedManualResetEvent Open(string name)
		{
			EventWaitHandle existing;
			if (!TryOpenExisting(name, out existing))
			{
				return null;
			}
			existing.Close();
			bool createdNew;
			NamedManualResetEvent opened = new NamedManualResetEvent(name, false, out createdNew);
			return opened;
		}

		private static string NameOrNull(string name)
		{
			return string.IsNullOrEmpty(name) ? null : name;
		}
	}
}
