/*
 * Uses a subclass that appends to m_trace to check two things: MessageLoopThread.Start has run
 * Initialize by the time it returns, and Stop has run Cleanup by the time it returns.
 */
using System.Threading;
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for MessageLoopThread
	/// </summary>
	[TestFixture]
	public class MessageLoopThreadTest
	{
		private static string m_trace;
		private static ManualResetEvent m_event;

		[SetUp]
		public void SetUp()
		{
			m_trace = string.Empty;
			m_event = new ManualResetEvent(false);
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void StartStopTest()
		{
			MessageLoopThread myThread = new MyThread();
			myThread.Start();
			myThread.Stop();
			Assert.AreEqual(m_trace, "ic");
		}

		[Test]
		public void StartOnlyTest()
		{
			MessageLoopThread myThread = new MyThread();
			myThread.Start();
			Assert.AreEqual(m_trace, "i");
		}

		internal class MyThread : MessageLoopThread
		{
			override protected void Initialize()
			{
				// Calling the base keeps MessageLoopThread's own initialization, and the trace
				// letter is added after it.
				base.Initialize();
				m_trace += "i";
			}

			override protected void Cleanup()
			{
				base.Cleanup();
				m_trace += "c";
			}
		}
	}
}
