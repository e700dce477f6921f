using System;
using System.Threading;

namespace Calbelia.Threading
{
	/// <summary>
	/// A meeting of a fixed number of seats: each member waits in Meet until every seat is taken,
	/// then all get the members by seat and the next meeting begins. A member whose seat is taken
	/// waits for the next meeting.
	/// </summary>
	public class Rendezvous : IDisposable
	{
		private int m_seats;
		private Meeting m_meeting;
		private bool m_disposed;

		private class Meeting
		{
			public object[] Members;
			public int Count;
			public bool Done;
			public bool Canceled;

			public Meeting(int seats)
			{
				Members = new object[seats];
			}
		}

		public Rendezvous(int seats)
		{
			m_seats = seats;
			m_meeting = new Meeting(seats);
		}

		public int Seats
		{
			get { return m_seats; }
		}

		private object SyncRoot
		{
			get { return this; }
		}

		public object[] Meet(object member, int seatNo)
		{
			return Meet(member, seatNo, Timeout.Infinite);
		}

		/// <summary>
		/// Returns the members by seat, or null once disposed. Throws OperationCanceledException when
		/// the meeting is canceled and TimeoutException when the others don't come in time.
		/// </summary>
		public object[] Meet(object member, int seatNo, int timeout)
		{
			DateTime deadline = timeout == Timeout.Infinite ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(timeout);
			lock (SyncRoot)
			{
				while (!m_disposed && m_meeting.Members[seatNo] != null)
				{
					if (!Wait(deadline))
					{
						throw new TimeoutException();
					}
				}
				if (m_disposed)
				{
					return null;
				}
				Meeting meeting = m_meeting;
				meeting.Members[seatNo] = member;
				meeting.Count++;
				if (meeting.Count == m_seats)
				{
					meeting.Done = true;
					m_meeting = new Meeting(m_seats);
					Monitor.PulseAll(SyncRoot);
				}
				while (!meeting.Done && !meeting.Canceled && !m_disposed)
				{
					if (!Wait(deadline))
					{
						meeting.Members[seatNo] = null;
						meeting.Count--;
						Monitor.PulseAll(SyncRoot);
						throw new TimeoutException();
					}
				}
				if (meeting.Done)
				{
					return meeting.Members;
				}
				if (meeting.Canceled)
				{
					throw new OperationCanceledException();
				}
				return null;
			}
		}

		/// <summary>
		/// Cancels the meeting under way: its members leave with OperationCanceledException.
		/// </summary>
		public void CancelCurrent()
		{
			lock (SyncRoot)
			{
				m_meeting.Canceled = true;
				m_meeting = new Meeting(m_seats);
				Monitor.PulseAll(SyncRoot);
			}
		}

		/// <summary>
		/// Cancels the meeting under way if it holds the seat; a member not yet there finds the
		/// next meeting.
		/// </summary>
		public void CancelCurrent(int seatNo)
		{
			lock (SyncRoot)
			{
				if (m_meeting.Members[seatNo] != null)
				{
					CancelCurrent();
				}
			}
		}

		public void Cancel()
		{
			CancelCurrent();
		}

		public void Dispose()
		{
			lock (SyncRoot)
			{
				m_disposed = true;
				Monitor.PulseAll(SyncRoot);
			}
			GC.SuppressFinalize(this);
		}

		private bool Wait(DateTime deadline)
		{
			if (deadline == DateTime.MaxValue)
			{
				Monitor.Wait(SyncRoot);
				return true;
			}
			TimeSpan left = deadline - DateTime.Now;
			return left > TimeSpan.Zero && (Monitor.Wait(SyncRoot, left) || DateTime.Now < deadline);
		}
	}
}
