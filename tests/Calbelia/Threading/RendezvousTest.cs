/*
 * Tests Rendezvous with worker threads: each WorkThread calls Meet with a seat number and a
 * member, and the test thread joins every worker. A test therefore ends only when each Meet call
 * has returned or thrown. StartMeetN replaces the static m_rendezvous with a fresh instance of the
 * given seat count, and each WorkThread keeps the instance that was current when it was built.
 * Because of this, the x2 tests run two meetings side by side. The cancel tests start fewer
 * members than seats, leaving workers blocked until CancelCurrent or Cancel is invoked through
 * Delegates.AsyncInvoke.
 */
using System;
using System.Threading;
using NUnit.Framework;

namespace Calbelia.Threading
{
  [TestFixture]
  public class RendezvousTest
  {
    /// <summary>
    /// Static because worker threads capture it when created; each test replaces it, and TearDown disposes
    /// whichever one was last created.
    /// </summary>
    private static Rendezvous m_rendezvous = null;

    [SetUp]
    public void SetUp()
    {
    }

    [TearDown]
    public void TearDown()
    {
      m_rendezvous.Dispose();
    }

    [Test]
    public void Meet2()
    {
      MeetN(2, 100);
    }

    [Test]
    public void Meet3()
    {
      MeetN(3, 100);
    }

    [Test]
    public void Meet10()
    {
      MeetN(10, 100);
    }

    [Test]
    public void Meet2x2()
    {
      WorkThread[] threaded1 = StartMeetN(2, 100);
      WorkThread[] threaded2 = StartMeetN(2, 200);

      EndMeetN(threaded1);
      EndMeetN(threaded2);
    }

    [Test]
    public void Meet3x2()
    {
      WorkThread[] threaded1 = StartMeetN(3, 100);
      WorkThread[] threaded2 = StartMeetN(3, 200);

      EndMeetN(threaded1);
      EndMeetN(threaded2);
    }

    [Test]
    public void Meet10x2()
    {
      WorkThread[] threaded1 = StartMeetN(10, 100);
      WorkThread[] threaded2 = StartMeetN(10, 200);

      EndMeetN(threaded1);
      EndMeetN(threaded2);
    }

    [Test]
    public void CancelCurrent4()
    {
      // Four seats but only two members (ids 100 and 101), so the meeting cannot fill; the 500 ms
      // sleep lets both workers reach Meet before the cancel.
      WorkThread[] threaded1 = StartMeetN(4, 2, 100);

      Thread.Sleep(500);

      Delegates.AsyncInvoke(new Delegates.Void(m_rendezvous.CancelCurrent));

      EndMeetN(threaded1);
    }

    [Test]
    public void CancelCurrent4x2First3()
    {
      // Built directly rather than through StartMeetN, so all three StartThreads calls below share
      // this one 4-seat instance.
      m_rendezvous = new Rendezvous(4);

      WorkThread[] threaded1 = StartThreads(0, 3, 100);

      Thread.Sleep(100);

      WorkThread[] threaded2 = StartThreads(0, 2, 200);

      Thread.Sleep(100);

      Delegates.AsyncInvoke(new Delegates.Void(m_rendezvous.CancelCurrent));

      // Offset 2 gives seats 2 and 3 with member ids 202 and 203.
      WorkThread[] threaded3 = StartThreads(2, 2, 200);

      EndMeetN(threaded1);
      EndMeetN(threaded2);
      EndMeetN(threaded3);
    }

    [Test]
    public void Cancel4()
    {
      WorkThread[] threaded1 = StartMeetN(4, 2, 100);

      Thread.Sleep(500);

      Delegates.AsyncInvoke(new Delegates.Void(m_rendezvous.Cancel));

      EndMeetN(threaded1);
    }

    private class Member
    {
      public Member(int id)
      {
        m_id = id;
      }

      public int Id
      {
        get
        {
          return m_id;
        }
      }

      private int m_id;
    }

    private class WorkThread
    {
      public WorkThread(int seatNo, int memberId)
      {
        m_seatNo = seatNo;
        m_memberId = memberId;
        // Captured here rather than read in Run, so a later StartMeetN that replaces m_rendezvous
        // does not move this worker to the new meeting.
        m_meeting = m_rendezvous;
        m_thread = new Thread(new ThreadStart(Run));
      }

      public void Start()
      {
        m_thread.Start();
      }

      public void Join()
      {
        m_thread.Join();
      }

      private int Id
      {
        get
        {
          // The thread's hash code, used here only to tag log lines.
          return m_thread.GetHashCode();
        }
      }

      private void Run()
      {
        try
        {
          System.Console.WriteLine("[{0}].Meet({1})", Id, m_memberId);
          System.Console.Out.Flush();

          Member member = new Member(m_memberId);
          object[] members = m_meeting.Meet(member, m_seatNo);
          // A null result is logged as cancellation of the current meeting and not checked
          // further.
          if (members == null)
          {
            System.Console.WriteLine("[{0}].Meet({1}) => Current Canceled", Id, m_memberId);
            System.Console.Out.Flush();
          }
          else
          {
            // A completed meeting returns one entry per seat; each is cast to Member and must not
            // be null.
            Assert.AreEqual(m_meeting.Seats, members.Length);
            foreach (Member seat in members)
            {
              Assert.IsNotNull(seat);
              System.Console.WriteLine("[{0}].Meet({1}) -> {2}", Id, m_memberId, seat.Id);
              System.Console.Out.Flush();
            }
            System.Console.WriteLine("[{0}].Meet({1}) => void", Id, m_memberId);
            System.Console.Out.Flush();
          }
        }
        catch (OperationCanceledException)
        {
          // Catching this lets a cancelled Meet end the worker with a log line instead of an
          // unhandled exception.
          System.Console.WriteLine("[{0}].Meet({1}) => OperationCanceledException", Id, m_memberId);
          System.Console.Out.Flush();
        }
      }

      private int m_seatNo;
      private int m_memberId;
      private Thread m_thread;
      private Rendezvous m_meeting;
    }

    private WorkThread[] StartMeetN(int seats, int baseId)
    {
      return StartMeetN(seats, seats, baseId);
    }

    private WorkThread[] StartMeetN(int seats, int members, int baseId)
    {
      m_rendezvous = new Rendezvous(seats);

      return StartThreads(0, members, baseId);
    }


    private WorkThread[] StartThreads(int offset, int count, int baseId)
    {
      WorkThread[] threaded = new WorkThread[count];

      for (int i = 0; i < count; i++)
      {
        // Worker i takes seat i + offset and member id baseId + i + offset; for example,
        // StartThreads(0, 3, 100) gives seats 0 to 2 with ids 100 to 102.
        threaded[i] = new WorkThread(i + offset, baseId + i + offset);
        threaded[i].Start();
      }
      return threaded;
    }

    private void EndMeetN(WorkThread[] threads)
    {
      for (int i = 0; i < threads.Length; i++)
      {
        // Join has no timeout, so a worker still blocked in Meet keeps the test waiting.
        threads[i].Join();
      }
    }

    private void MeetN(int seats, int baseId)
    {
      EndMeetN(StartMeetN(seats, baseId));
    }
  }
}
