/*
 * Keeps a cursor over a playlist's tracks that starts before the first track and moves one step at
 * a time, with peek methods that return a neighbouring track without moving. Every position check
 * reads Tracks.Count on each call.
 */
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class DJListNavigator : IDJListNavigator
	{
		private const int FirstPosition = 0;
		private const int PositionBeforeFirst = -1;

		private IMusicPlaylist m_djList;
		private int m_currentPosition;

		public DJListNavigator(IMusicPlaylist djList)
		{
			m_djList = djList;
			Reset();
		}

		public IMusicTrack Current
		{
			get
			{
				if (PassedTheEnd)
				{
					return null;
				}
				if (PassedTheBeginning)
				{
					return null;
				}
				return m_djList.Tracks[m_currentPosition] as IMusicTrack;
			}
		}

		public int CurrentPosition
		{
			get
			{
				return m_currentPosition;
			}
		}

		public void Reset()
		{
			m_currentPosition = PositionBeforeFirst;
		}

		public IMusicTrack TryMoveNext()
		{
			if (ReachedTheEnd)
			{
				return null;
			}
			// This only peeks, so the position does not change. At -1 it returns track 0, and at
			// or after the last index it returns null.
			return m_djList.Tracks[m_currentPosition + 1] as IMusicTrack;
		}

		public IMusicTrack TryMovePrevious()
		{
			if (ReachedTheBeginning)
			{
				return null;
			}
			return m_djList.Tracks[m_currentPosition - 1] as IMusicTrack;
		}

		/// <summary>
		/// The cursor stops one past the end. With two tracks, starting from -1 it moves to 0 and
		/// then 1, returning true each time. The next call moves it to 2 and returns false, and
		/// later calls stay at 2.
		/// </summary>
		public bool MoveNext()
		{
			if (!PassedTheEnd)
			{
				m_currentPosition++;
			}
			return !PassedTheEnd;
		}

		/// <summary>
		/// From 0 it moves to -1 and returns false. At -1 it stays where it is.
		/// </summary>
		public bool MovePrevious()
		{
			if (!PassedTheBeginning)
			{
				m_currentPosition--;
			}
			return !PassedTheBeginning;
		}

		#region PRIVATE
		private bool ReachedTheBeginning
		{
			get { return m_currentPosition <= FirstPosition; }
		}

		private bool ReachedTheEnd
		{
			get { return m_currentPosition >= m_djList.Tracks.Count - 1; }
		}

		private bool PassedTheBeginning
		{
			get { return m_currentPosition < FirstPosition; }
		}

		private bool PassedTheEnd
		{
			get { return m_currentPosition >= m_djList.Tracks.Count; }
		}
		#endregion
	}
}
