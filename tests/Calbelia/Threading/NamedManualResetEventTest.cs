/*
 * Tests NamedManualResetEvent, an event shared by name. The constructor's out flag reports whether
 * the name was newly created, and Open returns null when no open handle carries the name. Every
 * test uses EventName, so each must release all its handles before it ends, or the next test's
 * "should be new" checks fail. The wait tests pair the test thread with a worker that creates or
 * opens the same name and signals it.
 */
using System.Threading;
using NUnit.Framework;

namespace Calbelia.Threading
{
  [TestFixture]
  public class NamedManualResetEventTest
  {

    /// <summary>
    /// Fixed name shared by every test and worker thread here; the text only serves as the event's
    /// identity.
    /// </summary>
    public const string EventName = "{52794B47-883A-4c0c-9F0A-9E9827001E61}";

    [SetUp]
    public void SetUp()
    {
    }

    [TearDown]
    public void TearDown()
    {
    }

    [Test]
    public void Create()
    {
      bool eventIsNew;

      using (NamedManualResetEvent notifier = new NamedManualResetEvent(EventName, false, out eventIsNew))
      {
        Assert.IsTrue(eventIsNew, "event should be new");
      }

      // The using block above disposed the first handle, so the name is gone and this handle
      // creates it afresh.
      NamedManualResetEvent notifier1 = new NamedManualResetEvent(EventName, false, out eventIsNew);
        Assert.IsTrue(eventIsNew, "event should be new (previous event is closed)");

      // notifier1 is still open, so this constructor attaches to the same event and reports it as
      // existing.
      NamedManualResetEvent notifier2 = new NamedManualResetEvent(EventName, false, out eventIsNew);
        Assert.IsFalse(eventIsNew, "event should exists (previous event still exists)");

      notifier1.Close();
      notifier2.Close();
    }

    [Test]
    public void Open()
    {
      // Open only attaches to an existing event; with no handle open it yields null rather than
      // creating one.
      Assert.IsNull(NamedManualResetEvent.Open(EventName), "open should fail");

      bool eventIsNew;
      NamedManualResetEvent notifier1 = new NamedManualResetEvent(EventName, false, out eventIsNew);
        Assert.IsTrue(eventIsNew, "event should be new");

      NamedManualResetEvent notifier2 = NamedManualResetEvent.Open(EventName);
      Assert.IsNotNull(notifier2, "open should succeed");

      notifier1.Close();
      notifier2.Close();

      Assert.IsNull(NamedManualResetEvent.Open(EventName), "event should be closed");
    }

    [Test]
    public void WaitServerCreateFirst()
    {
      bool eventIsNew;

      using (NamedManualResetEvent notifier = new NamedManualResetEvent(EventName, false, out eventIsNew))
      {
        Assert.IsTrue(eventIsNew, "event should be new");

        Thread thread = new Thread(new ThreadStart(ThreadCreate1));
        thread.Start();

        // Waits at most 1000 ms for the worker's Set; false is the exitContext argument of
        // WaitHandle.WaitOne.
        Assert.IsTrue(notifier.WaitOne(1000, false), "event not signaled");
        // Joining makes sure the worker's handle is disposed before the next worker starts.
        thread.Join();

        thread = new Thread(new ThreadStart(ThreadOpen1));
        thread.Start();

        Assert.IsTrue(notifier.WaitOne(1000, false), "event not signaled");
        thread.Join();
      }

      Assert.IsNull(NamedManualResetEvent.Open(EventName), "event should be closed");
    }

    private void ThreadCreate1()
    {
      bool eventIsNew;
      using (NamedManualResetEvent notifier = new NamedManualResetEvent(EventName, false, out eventIsNew))
      {
        Assert.IsFalse(eventIsNew, "named event should exists");
        notifier.Set();
      }
    }

    private void ThreadOpen1()
    {
      using (NamedManualResetEvent notifier = NamedManualResetEvent.Open(EventName))
      {
        Assert.IsNotNull(notifier, "named event should exists");
        notifier.Set();
      }
    }

    /// <summary>
    /// Lets Thread2 tell the test thread it has created the named event, so the test thread's own
    /// constructor is sure to find it existing.
    /// </summary>
    private AutoResetEvent m_event1 = null;

    [Test]
    public void WaitClientCreateFirst()
    {
      m_event1 = new AutoResetEvent(false);
      try
      {
        Thread thread = new Thread(new ThreadStart(Thread2));
        thread.Start();
        Assert.IsTrue(m_event1.WaitOne(1000, false));

        bool eventIsNew;
        using (NamedManualResetEvent notifier = new NamedManualResetEvent(EventName, false, out eventIsNew))
        {
          Assert.IsFalse(eventIsNew, "named event should exists");
          notifier.Set();

          // Joined inside the using block, so the worker's wait can see this Set and both handles
          // are gone before the Open check below.
          thread.Join();
        }

        Assert.IsNull(NamedManualResetEvent.Open(EventName), "event should be closed");

        // Second round: the worker creates the name again, and this time the test thread attaches
        // with Open instead of the constructor.
        thread = new Thread(new ThreadStart(Thread2));
        thread.Start();
        Assert.IsTrue(m_event1.WaitOne(1000, false));

        using (NamedManualResetEvent notifier = NamedManualResetEvent.Open(EventName))
        {
          Assert.IsNotNull(notifier, "named event should exists");
          notifier.Set();

          thread.Join();
        }
        Assert.IsNull(NamedManualResetEvent.Open(EventName), "event should be closed");
      }
      finally
      {
        // Runs even when an assertion fails, so the AutoResetEvent handle is not left open.
        m_event1.Close();
      }
      m_event1 = null;
    }

    private void Thread2()
    {
      bool eventIsNew;
      using (NamedManualResetEvent notifier = new NamedManualResetEvent(EventName, false, out eventIsNew))
      {
        Assert.IsTrue(eventIsNew, "named event should be new");
        m_event1.Set();

        Assert.IsTrue(notifier.WaitOne(1000, false), "event not signaled");
      }
    }

  }   // class NamedManualResetEventTest

}   // namespace Calbelia.Threading
