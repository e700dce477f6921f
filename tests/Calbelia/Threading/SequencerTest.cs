/*
 * Checks that Sequencer hands stored items to ItemRemoved in index order, holding back any item
 * whose predecessors are missing. With a timeout, it reports a skipped gap through TimedOut before
 * releasing what follows it. The handlers append to m_trace, which SetUp resets along with m_event
 * before each test.
 */
using System;
using System.Threading;
using Calbelia.Collections;
using Calbelia.Threading;
using NUnit.Framework;

namespace Calbelia.Threading {

  [TestFixture]
  public class SequencerTest {

    private string m_trace = null;

    [SetUp]
    public void SetUp()
    {
      m_trace = string.Empty;
      m_event.Reset();
    }

    [TearDown]
    public void TearDown()
    {
    }

    private void OnItemRemoved(CircularArray array, int index, object obj)
    {
      m_trace += string.Format("-{0}:{1}", index, obj.ToString());
      System.Console.WriteLine("OnItemRemoved(index:{0}, obj:{1}) -> trace: {2}", index, obj.ToString(), m_trace);
    }

    [Test]
    public void LinearSequence()
    {
      Sequencer sequencer = new Sequencer(5);
      sequencer.ItemRemoved += new CircularArray.ItemHandler(OnItemRemoved);

      sequencer[1] = 1;
      Assert.AreEqual(m_trace, string.Empty);

      sequencer[2] = 2;
      Assert.AreEqual(m_trace, string.Empty);

      sequencer[0] = 0;
      // Setting index 0 closes the gap, so items 0, 1 and 2 are released in one burst.
      Assert.AreEqual(m_trace, "-0:0-1:1-2:2");
    }

    private ManualResetEvent m_event = new ManualResetEvent(false);

    private void OnItemRemoved2(CircularArray array, int index, object obj)
    {
      m_trace += string.Format("-{0}:{1}", index, obj.ToString());
    	System.Console.WriteLine("OnItemRemoved2(index:{0}, obj:{1}) -> trace: {2}", index, obj.ToString(), m_trace);
    	// Item 6 is the last release the test expects, so setting the event lets the test stop
    	// waiting early.
    	if (obj.Equals(6))
      {
        m_event.Set();
      }
    }

    private void OnTimedOut(Sequencer sequencer, int begin, int end)
    {
      m_trace += string.Format("-t:{0}:{1}", begin, end);
      System.Console.WriteLine("OnTimedOut(begin:{0}, end:{1}) -> trace: {2}", begin, end, m_trace);
    }

    [Test]
    public void SequenceWithTimeout()
    {
      Sequencer sequencer = new Sequencer(5, 500);
      sequencer.ItemRemoved += new CircularArray.ItemHandler(OnItemRemoved2);
      sequencer.TimedOut += new Sequencer.TimedOutHandler(OnTimedOut);

      sequencer[2] = 2;
      Assert.AreEqual(m_trace, string.Empty);

      sequencer[5] = 5;
      Assert.AreEqual(m_trace, string.Empty);

      sequencer[1] = 1;
      Assert.AreEqual(m_trace, "-1:1-2:2");

      sequencer[6] = 6;

      // Gives the 500 ms timeout room to fire; the wait result is not checked, only the trace
      // below.
      m_event.WaitOne(2000, false);

      // Indexes 3 and 4 never arrive, so TimedOut reports begin 3 and end 5, then items 5 and 6
      // follow.
      Assert.AreEqual(m_trace, "-1:1-2:2-t:3:5-5:5-6:6");
    }

  }

}
