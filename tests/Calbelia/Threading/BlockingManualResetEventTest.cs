/*
 * Checks that BlockingManualResetEvent stays signalled after Set until Reset, and that Set on one
 * thread releases a wait on another.
 */
using NUnit.Framework;

namespace Calbelia.Threading
{
	[TestFixture] 
	public class BlockingManualResetEventTest
	{
		private BlockingManualResetEvent m_event = null;

		[SetUp] 
		public void SetUp() => m_event = new BlockingManualResetEvent(false);

		[TearDown] 
		public void TearDown() {}

		[Test]
		public void SetResetTest() {
			Assert.AreEqual(m_event.WaitOne(100, false), false);

			m_event.Set();
			Assert.AreEqual(m_event.WaitOne(100, false), true);
			// A second wait still succeeds because waiting does not clear a manual-reset event.
			Assert.AreEqual(m_event.WaitOne(100, false), true);

			m_event.Reset();
			Assert.AreEqual(m_event.WaitOne(100, false), false);
		}
		
		[Test]
		public void WaitOneInterThreadTest() {
			System.Threading.Thread t = new System.Threading.Thread(Thread);
			t.Start(); 

			// The helper thread sets the event after about 100 ms, well inside this 1000 ms wait.
			Assert.AreEqual(m_event.WaitOne(1000, false), true);
		}

		private void Thread() {
			System.Threading.Thread.Sleep(100);

			m_event.Set();
		}
		
	}
}
