/*
 * Tests that CommandManager runs commands one at a time in the order given. Each test Command
 * waits on its Gate inside Execute, which holds the manager busy while other runs queue behind it,
 * and Started tells the test when the held command has begun. Runs append to m_trace, and
 * m_processed counts CommandProcessed events, which the tests poll before comparing the trace.
 */
using System.Threading;
using Calbelia.StreamPoint.Base;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests
{
	/// <summary>CommandManager runs commands one at a time in the order given; a cancel drops those waiting.</summary>
	[TestFixture]
	public class CommandManagerQueueTest
	{
		private string m_trace = "";
		private int m_processed;

		private class Command : CommandBase, IDirectCommand
		{
			private readonly string m_id;
			private readonly CommandManagerQueueTest m_test;
			/// <summary>
			/// Started is set when Execute begins; Gate starts open, and a test resets it to hold a
			/// command inside Execute.
			/// </summary>
			public readonly ManualResetEvent Started = new ManualResetEvent(false);
			public readonly ManualResetEvent Gate = new ManualResetEvent(true);

			public Command(string id, CommandManagerQueueTest test) : base(false)
			{
				m_id = id;
				m_test = test;
			}

			public override string Id { get { return m_id; } }

			public override void Execute()
			{
				Started.Set();
				Gate.WaitOne();
				// Appends the id and the first parameter, or only the id when there are no
				// parameters: a run of "A" with "1" adds "A1;", a run without parameters adds
				// "A;".
				m_test.m_trace += m_id + (m_parameters == null ? null : m_parameters[0]) + ";";
			}
		}

		[SetUp]
		public void ClearTrace()
		{
			// The trace and the counter are fields of the fixture, so they are cleared before each
			// test.
			m_trace = "";
			m_processed = 0;
		}

		[Test]
		public void EachRunKeepsTheParametersItWasCalledWith()
		{
			CommandManager manager = new CommandManager();
			manager.CommandProcessed += delegate { Interlocked.Increment(ref m_processed); };
			Command busy = new Command("B", this), a = new Command("A", this);
			manager.Add("B", busy);
			manager.Add("A", a);
			// The gate is closed before B is processed, so B holds the manager while A's calls are
			// queued.
			busy.Gate.Reset();

			manager.ProcessCommand(busy);
			Assert.IsTrue(busy.Started.WaitOne(5000));
			// Both calls are made while B is held; the expected trace "B;A1;A2;" requires each
			// queued run to keep its own parameter.
			a.Execute("1");
			a.Execute("2");
			busy.Gate.Set();
			// Polls at most 100 times 50 ms, 5 seconds in all, for the three processed events.
			for (int i = 0; i < 100 && m_processed < 3; i++)
				Thread.Sleep(50);

			Assert.AreEqual("B;A1;A2;", m_trace);
			manager.Dispose();
		}

		[Test]
		public void RunsInOrderAndCancelDropsWaitingCommands()
		{
			CommandManager manager = new CommandManager();
			manager.CommandProcessed += delegate { Interlocked.Increment(ref m_processed); };
			Command a = new Command("A", this), b = new Command("B", this), c = new Command("C", this);
			manager.Add("A", a);
			manager.Add("B", b);
			manager.Add("C", c);
			a.Gate.Reset();

			manager.ProcessCommand(a);
			manager.ProcessCommand(b);
			Assert.IsTrue(a.Started.WaitOne(5000));
			// B is still waiting behind A, so the cancel drops it, and C and the second A are
			// queued after the cancel.
			manager.CancelPendingCommands();
			manager.ProcessCommand(c);
			manager.ProcessCommand(a);
			a.Gate.Set();
			for (int i = 0; i < 100 && m_processed < 4; i++)
				Thread.Sleep(50);

			Assert.AreEqual("A;C;A;", m_trace);
			// Four events: A, the cancelled B, C and A again.
			Assert.AreEqual(4, m_processed, "a cancelled command is reported as processed too");
			manager.Dispose();
		}
	}
}
