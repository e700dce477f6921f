/*
 * Keeps a bounded, time-stamped series of menu items shown while scrolling and derives scrolling
 * time, speed and acceleration from it. Add appends entries and clears the series on a direction
 * reversal, or when a later entry changes level or arrives more than TimeOut after the newest, so
 * the series describes one continuous scroll. The getters first drop all but the newest entry once
 * TimeOut has passed since it, then compute from the remaining timestamps and item indexes. Access
 * to the list goes through a lock on the list itself.
 */
using System;
using System.Collections;
using System.Text;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote
{

	// Represents a MenuItem and the time it was displayed on the screen
	public struct MenuPositionTimeData
	{
		#region Private Members


		private IMenuItem				m_menuItem;
		private DateTime				m_time;

		#endregion

		#region Construction

		public MenuPositionTimeData(IMenuItem menuItem, DateTime	time)
		{
			m_menuItem = menuItem;
			m_time = time;
		}
		#endregion

		#region Public Methods

		public override string ToString()
		{
			return String.Format("[MenuPositionTimeData: MenuItem={0}, Time={1}]", MenuItem, Time.Ticks);
		}
		#endregion

		#region Properties

		public IMenuItem MenuItem			{ get { return m_menuItem; } }
		public DateTime Time				{ get { return m_time; } }

		#endregion


	}

	public sealed class MenuPositionTimeRecord : IMenuPositionTimeRecording, IEnumerable
	{
		#region Private Members

		/// <summary>
		/// Its initial capacity is reported as MaxCount, and Add evicts the oldest entry when that
		/// count is reached.
		/// </summary>
		private ArrayList		m_menuPositionTimeSeries;
		/// <summary>
		/// This constructor reads as 800 milliseconds: the fifth argument counts
		/// milliseconds.
		/// </summary>
		private static TimeSpan DefaultTimeOut = new TimeSpan(0, 0, 0, 0, 800);
		/// <summary>
		/// Time of the first entry in the current scroll, reset whenever the series restarts at one
		/// entry.
		/// </summary>
		private DateTime		m_scrollingStartTime;
		private TimeSpan		m_timeOut;

		[NonSerialized]
		private static Log Log = new Log();

		#endregion

		#region Construction

		private MenuPositionTimeRecord()
		{
			m_timeOut = DefaultTimeOut;
		}

		public MenuPositionTimeRecord(int capacity) : this()
		{
			m_menuPositionTimeSeries = new ArrayList(capacity);
		}
		#endregion

		#region Public Methods

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[MenuPositionTimeRecord: ");

			lock (SyncRoot)
			{
				foreach (MenuPositionTimeData pair in this)
				{
					sb.Append(pair.ToString());
				}
			}

			sb.Append("]");

			return sb.ToString();
		}
		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_menuPositionTimeSeries.GetEnumerator();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Monitor locks are reentrant, so getters that lock and then call the indexer, which locks
		/// again, do not block themselves.
		/// </summary>
		public object SyncRoot				{ get { return m_menuPositionTimeSeries; } }
		public TimeSpan	TimeOut				{ get { return m_timeOut; } set { m_timeOut = value; } }
		#endregion

		#region IMenuPositionTimeRecorder Members

		public int Count					{ get { return m_menuPositionTimeSeries.Count; } }
		public int MaxCount					{ get { return m_menuPositionTimeSeries.Capacity; } }

		public MenuPositionTimeData this[int index]
		{
			get 
			{ 
				Assert.InRange(index, 0, Count - 1);

				MenuPositionTimeData	menuPositionTimeData;

				lock (SyncRoot)
				{
					menuPositionTimeData = (MenuPositionTimeData)m_menuPositionTimeSeries[index];
				}

				return menuPositionTimeData; 
			
			}
		}
		public IMenuItem SelectedMenuItem	
		{
			get
			{
				IMenuItem menuItem; 
				lock (SyncRoot)
				{
					menuItem = (Count > 0) ? this[this.Count-1].MenuItem : null; 
				}
				return menuItem;
			}
		}

		public TimeSpan ScrollingTime
		{
			get
			{
				Log.MethodEntry();
				TimeSpan scrollingTime;

				lock (SyncRoot)
				{
					this.ForgetAllExceptLastOnTimeOut();
					// For example, a start at 1.0 s and a newest entry at 1.6 s give 0.6 s; an
					// empty series gives zero.
					scrollingTime = (Count > 0) ? this[Count - 1].Time - m_scrollingStartTime : new TimeSpan(0);
				}
				Log.MethodExit(scrollingTime);
				return scrollingTime;
			}
		}

		public float ScrollingSpeed	
		{
			get
			{
				Log.MethodEntry();

				float scrollingSpeed;

				lock (SyncRoot)
				{
					this.ForgetAllExceptLastOnTimeOut();

					// Speed is in items per second, taken from index differences; with three or
					// more entries it averages the last two segment speeds, so 10 and 6 give 8.
					switch (Count)
					{
						case 0:
						case 1:
							scrollingSpeed = 0F; 
							break;
						case 2:
							scrollingSpeed = GetEstimatedScrollingSpeed(1); 
							break;
						default:
							scrollingSpeed = (this.GetEstimatedScrollingSpeed(Count-1) + this.GetEstimatedScrollingSpeed(Count-2))/2;
							break;
					}
				}
				Log.MethodExit(scrollingSpeed);

				return scrollingSpeed; 
			}

		}

		public float ScrollingAcceleration	
		{ 
			get
			{
				Log.MethodEntry();
				float scrollingAcceleration = 0;

				lock (SyncRoot)
				{
					this.ForgetAllExceptLastOnTimeOut();

					switch (Count)
					{
						// With exactly three entries, the change runs from the earlier segment
						// speed to the average of both segments.
						case 3:
							float speedAtPreviousPoint	= GetEstimatedScrollingSpeed(Count-2);
							float instantSpeed			= (GetEstimatedScrollingSpeed(Count-1)+speedAtPreviousPoint)/2;
							TimeSpan interval			= this[Count-1].Time-this[Count-2].Time;
							float period				= Convert.ToSingle(interval.TotalMilliseconds/1000);
							scrollingAcceleration		= (period > 0F) ? (instantSpeed - speedAtPreviousPoint)/period : 0F;
							break;
						case 0:
						case 1:
						case 2:
							break;
						default:
							float speedAtBeforePoint		= GetEstimatedScrollingSpeed(Count-2);
							float instantSpeedAtPoint		= (GetEstimatedScrollingSpeed(Count-1) + speedAtBeforePoint)/2;
							// For example, segment speeds 4, 6 and 10 (oldest first) give averages
							// 5 and 8; over a 0.2 s last interval the result is (8 - 5) / 0.2 =
							// 15.
							float instantSpeedAtBeforePoint	= (speedAtBeforePoint + GetEstimatedScrollingSpeed(Count-3))/2;
							TimeSpan timeInterval			= this[Count-1].Time-this[Count-2].Time;
							float timePeriod				= Convert.ToSingle(timeInterval.TotalMilliseconds/1000);
							// Speeds change in items per second over the last interval in seconds;
							// a zero interval gives 0.
							scrollingAcceleration			= (timePeriod > 0F) ? (instantSpeedAtPoint-instantSpeedAtBeforePoint)/timePeriod : 0F;
							break;
					}

				}

				Log.MethodExit(scrollingAcceleration);
 
				return scrollingAcceleration; 
			}
		}

		#endregion

		#region Methods

		public void Add(MenuPositionTimeData positionTime)
		{
			Log.MethodEntry(positionTime);

			lock (SyncRoot)
			{
				// Entries whose time is not later than the newest skip the level, eviction and
				// timeout checks and only go through the direction check.
				if (Count > 0)
				{
					// If the timestamp is later than the latest timestamp, we have update to manage
					if (positionTime.Time > this[Count-1].Time)
					{
						if (positionTime.MenuItem.Level != this[Count-1].MenuItem.Level)
						{
							// If the latest item is at a different level, the item are not comparable. Start over.
							this.Clear();
						}
						else
						{
							// Remove the older item if we reached the maximum.
							if(Count == MaxCount)
							{
								m_menuPositionTimeSeries.RemoveAt(0);
							}
							if (positionTime.Time - this[Count-1].Time > TimeOut )
							{
								// If the element are so far aparts that it's the start of a new scrolling.
								this.Clear();
							}
						}
					}
				}

				int scrollingDirection;
				if (Count < 2)
				{
					scrollingDirection = 0;
				}
				else
				{
					// Direction comes from the two newest entries: 1 when the index rose,
					// otherwise -1, so equal indexes count as -1.
					scrollingDirection = this[Count-1].MenuItem.Index > this[Count-2].MenuItem.Index ? 1 : -1;
				}

				if (scrollingDirection != 0)
				{
					// An item moving against that direction clears the series, so the new item
					// starts a fresh scroll.
					if (positionTime.MenuItem.Index > this[Count-1].MenuItem.Index && scrollingDirection == -1 ||
						positionTime.MenuItem.Index < this[Count-1].MenuItem.Index && scrollingDirection == 1)
					{
						Log.Info("The scrolling direction has changed.");
						this.Clear();
					}
				}

				// Add to the series
				m_menuPositionTimeSeries.Add(positionTime);

				// Keep track of scrolling start time
				if (Count == 1)
				{
					// Holds exactly when the new item is alone, after a clear or on the first Add.
					m_scrollingStartTime = positionTime.Time;
				}
			}
			Log.MethodExit();
		}

		public void Clear()
		{
			Log.MethodEntry();

			lock (SyncRoot)
			{
				m_menuPositionTimeSeries.Clear();
			}

			Log.MethodExit();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns the speed of the segment ending at index, so callers pass indexes of at least 1.
		/// </summary>
		private float GetEstimatedScrollingSpeed(int index)
		{
			Assert.InRange(index, 0, Count -1 );

			Log.MethodEntry(index);
			Log.Info(this.ToString());
			
			// Avoid division by zero.
			float speed = 0F;

			// Calculate Interval
			TimeSpan timeInterval = this[index].Time - this[index-1].Time;
			// Equal or out-of-order timestamps give 0 rather than dividing by a zero or negative
			// period.
			if (timeInterval <= new TimeSpan(0))
			{
				Log.Warning ("timeInterval <= new TimeSpan(0)" );
				return speed; 
			}
			float timePeriod = Convert.ToSingle(timeInterval.TotalMilliseconds/1000);
			// For example, indexes 10 then 13 over 300 ms give 3 / 0.3 = 10 items per second;
			// lower indexes give a negative speed.
			speed = (this[index].MenuItem.Index-this[index-1].MenuItem.Index)/timePeriod;

			Log.MethodExit(speed);
			return speed;
		}

		private void ForgetAllExceptLastOnTimeOut()
		{
			Log.MethodEntry(Count);

			if (Count > 1)
			{
				// Compared with the current clock: once the newest item has been shown longer than
				// TimeOut, only it is kept and the start time moves to it, so time, speed and
				// acceleration all read zero.
				if (DateTime.Now - this[Count-1].Time > TimeOut)
				{
					// Remove everything but the last element
					m_menuPositionTimeSeries.RemoveRange(0, Count-1);
					m_scrollingStartTime = this[0].Time;
				}
			}

			Log.MethodExit(Count);
		}
		#endregion
	}
}
