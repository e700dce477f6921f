/*
 * Exploratory tests that drive an ActivationQueue and print each item's construction, Run,
 * Completed and Canceled calls instead of asserting, so results are read from the console output.
 * The two item kinds differ in one way. LazyItem's Run returns without advancing the queue, so the
 * tests call StartNext on the current item until Current is null. SpeedyItem's Run calls StartNext
 * itself and chains to the next item. The tests vary the order of Start, Cancel, Lock and Unlock
 * to show their effect on that sequence.
 */
using System;

using NUnit.Framework;

namespace Calbelia.Threading
{
	[TestFixture] 
	public class ActivationQueueTest
	{
		/// <summary>
		/// Replaced in each SetUp, so no test sees another test's items.
		/// </summary>
		private ActivationQueue m_queue = null;

		[SetUp] 
		public void SetUp() 
		{
			m_queue = new ActivationQueue();
		}

		[TearDown] 
		public void TearDown() 
		{
			// Cancels whatever a test left in the queue before the next test begins.
			m_queue.CancelAll();
		}

        [Test]
        [Category("Spike")]
		public void Enumeration()
		{
			Console.WriteLine("------------------------Enumeration");
			Console.WriteLine("Enumerate {");
			// The first pass runs on an empty queue. The second, after three Starts, shows which
			// items enumeration yields.
			foreach (LazyItem item in m_queue)
			{
				Console.WriteLine(" LazyItem({0})", item.Key);
			}
			Console.WriteLine("}");

    	m_queue.Start(new LazyItem(1));
    	m_queue.Start(new LazyItem(2));
    	m_queue.Start(new LazyItem(3));

    		Console.WriteLine("Enumerate {");
    		foreach (LazyItem item in m_queue)
    		{
    			Console.WriteLine(" LazyItem({0})", item.Key);
    		}
    		Console.WriteLine("}");
		}

        [Test]
        [Category("Spike")]
		public void CallChain()
		{
			Console.WriteLine("------------------------CallChain");
			m_queue.Start(new SpeedyItem(1));
			m_queue.Start(new SpeedyItem(2));
			m_queue.Start(new SpeedyItem(3));
			m_queue.Start(new LazyItem(1));
			m_queue.Start(new LazyItem(2));
			m_queue.Start(new LazyItem(3));
			Console.WriteLine("Executing");
			// Needed for LazyItems, which never advance the queue themselves. SpeedyItems chain
			// through their own Run.
			while (m_queue.Current != null)
			{
				m_queue.StartNext(m_queue.Current);
			}
		}
		
        [Test]
        [Category("Spike")]
		public void Canceling()
		{
			Console.WriteLine("------------------------Canceling");
			m_queue.Start(new LazyItem(1));
			m_queue.Start(new LazyItem(2));
			m_queue.Start(new LazyItem(3));
			Console.WriteLine("Canceling");
			// Cancels by key. LazyItem(2) returns 2 as its Key, and the context passed along is
			// null.
			m_queue.Cancel(2, null);
			Console.WriteLine("Executing");
			while (m_queue.Current != null)
			{
				m_queue.StartNext(m_queue.Current);
			}
		}
		
        [Test]
        [Category("Spike")]
		public void CancelingAll()
		{
			Console.WriteLine("------------------------Canceling");
			// Queues three items with BeginStart while locked, then cancels everything before
			// Unlock, so the output shows whether any of them ran.
			m_queue.Lock();
      m_queue.BeginStart(new SpeedyItem(1));
      m_queue.BeginStart(new SpeedyItem(2));
      m_queue.BeginStart(new SpeedyItem(3));
			Console.WriteLine("CancelingAll");
			m_queue.CancelAll();
			m_queue.Unlock();
		}

        [Test]
        [Category("Spike")]
		public void LockingAtBeginning()
		{
			Console.WriteLine("------------------------LockingAtBeginning");
			Console.WriteLine("Locking");
			// Locks before the first Start. The next tests compare this with locking after two
			// Starts and with unlocking before or after the last Start.
			m_queue.Lock();
			m_queue.Start(new SpeedyItem(1));
			m_queue.Start(new SpeedyItem(2));
			m_queue.Start(new SpeedyItem(3));
			Console.WriteLine("Executing");
			while (m_queue.Current != null)
			{
				m_queue.StartNext(m_queue.Current);
			}
		}

        [Test]
        [Category("Spike")]
		public void LockingInTheMiddle()
		{
			Console.WriteLine("------------------------LockingInTheMiddle");
			m_queue.Start(new SpeedyItem(1));
			m_queue.Start(new SpeedyItem(2));
			Console.WriteLine("Locking");
			m_queue.Lock();
			m_queue.Start(new SpeedyItem(3));
			Console.WriteLine("Executing");
			while (m_queue.Current != null)
			{
				m_queue.StartNext(m_queue.Current);
			}
		}
		
        [Test]
        [Category("Spike")]
		public void UnlockingAtTheEnd()
		{
			Console.WriteLine("------------------------UnlockingAtTheEnd");
			Console.WriteLine("Locking");
			m_queue.Lock();
			m_queue.Start(new SpeedyItem(1));
			m_queue.Start(new SpeedyItem(2));
			m_queue.Start(new SpeedyItem(3));
			Console.WriteLine("Unlocking");
			m_queue.Unlock();
			Console.WriteLine("Executing");
			while (m_queue.Current != null)
			{
				m_queue.StartNext(m_queue.Current);
			}
		}
		
        [Test]
        [Category("Spike")]
		public void UnlockingInTheMiddle()
		{
			Console.WriteLine("------------------------UnlockingInTheMiddle");
			Console.WriteLine("Locking");
			m_queue.Lock();
			m_queue.Start(new SpeedyItem(1));
			m_queue.Start(new SpeedyItem(2));
			Console.WriteLine("Unlocking");
			m_queue.Unlock();
			m_queue.Start(new SpeedyItem(3));
			Console.WriteLine("Executing");
			while (m_queue.Current != null)
			{
				m_queue.StartNext(m_queue.Current);
			}
		}

        public class LazyItem : ActivationItem
        {
            /// <summary>
            /// Returned as Key, so items can be found and cancelled by their number.
            /// </summary>
            int m_x;
            public LazyItem(int x)
            {
                m_x = x;
				Console.WriteLine("LazyItem({0})", m_x);
            }
            /// <summary>
            /// Returns without calling StartNext, so the queue stays on this item until the caller
            /// advances it.
            /// </summary>
            public override void Run(ActivationQueue queue)
            {
				Console.WriteLine("LazyItem.Run({0})", m_x);
            }
            public override void Completed(object context)
            {
				Console.WriteLine("LazyItem.Completed({0})", m_x);
            }
            public override void Canceled(object context, bool isCurrent)
            {
				Console.WriteLine("LazyItem.Canceled({0})", m_x);
            }
            public override object Key
            {
                get { return m_x; }
            }
        }

        public class SpeedyItem : ActivationItem
        {
            int m_x;
            public SpeedyItem(int x)
            {
                m_x = x;
				Console.WriteLine("SpeedyItem({0})", m_x);
            }
            public override void Run(ActivationQueue queue)
            {
				Console.WriteLine("SpeedyItem.Run({0})", m_x);
                // Advances the queue from inside Run, so the next queued item starts without the
                // test loop.
                queue.StartNext(this);
            }
            public override void Completed(object context)
            {
				Console.WriteLine("SpeedyItem.Completed({0})", m_x);
            }
            public override void Canceled(object context, bool isCurrent)
            {
				Console.WriteLine("SpeedyItem.Canceled({0})", m_x);
            }
            public override object Key
            {
                get { return m_x; }
            }
        }
	}
}
