/*
 * Checks that a SystemEvents.QuerySuspend handler can deny a suspend query. Each test broadcasts
 * the suspend query power message. It expects a return of 0 and the handler's trace when the
 * handler denies, and a return of 1 with an empty trace when no handler denies.
 */
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for SystemEvents
	/// </summary>
	[TestFixture]
	public class SystemEventsTest
	{
		private static string m_trace;

		[SetUp]
		public void SetUp()
		{
			m_trace = string.Empty;
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void DenySuspendTest()
		{
			SystemEvents.QuerySuspend += new SystemEvents.QuerySuspendEventHandler(OnDenySuspend);
			int recipients = 0x0008;
			int status = UnsafeNativeMethods.BroadcastSystemMessage(
				0x0001,
				ref recipients,
				Native.WM_POWERBROADCAST,
				new System.IntPtr(Native.PBT_APMQUERYSUSPEND),
				System.IntPtr.Zero);
			Assert.AreEqual(0, status);
			Assert.AreEqual(m_trace, "ds");
		}

		[Test]
		public void AcceptSuspendTest()
		{
			// Detaches the deny handler in case DenySuspendTest left it attached.
			SystemEvents.QuerySuspend -= new SystemEvents.QuerySuspendEventHandler(OnDenySuspend);
			int recipients = 0x0008;
			int status = UnsafeNativeMethods.BroadcastSystemMessage(
				0x0001,
				ref recipients,
				Native.WM_POWERBROADCAST,
				new System.IntPtr(Native.PBT_APMQUERYSUSPEND),
				System.IntPtr.Zero);
			Assert.AreEqual(1, status);
			Assert.AreEqual(m_trace, string.Empty);
		}

		private void OnDenySuspend(object sender, SystemEvents.QuerySuspendEventArgs args)
		{
			// Deny is what the DenySuspendTest expects to turn the broadcast result to 0.
			args.Deny();
			m_trace += "ds";
		}
	}
}
