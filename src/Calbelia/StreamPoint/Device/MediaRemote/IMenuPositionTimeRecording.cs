#region System
using System;
using System.Collections;
#endregion

#region Calbelia
using Calbelia.Collections;
using Calbelia.Menu;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    #region [rgn] Abstract IMenuPositionTimeRecording Class
    /// <summary>
    /// Class to record a record successive menu positions for scrolling analysis.
    /// </summary>
    /// <remarks>
    /// This should be a fast list, even when an item is removed, and because it automatically 
    /// remove old element (by time out), fast reading, fast add, and automatic fast remove.
    /// </remarks>
    public interface IMenuPositionTimeRecording : IEnumerable
    {
        #region [rgn] Properties
        /// <summary>
        /// Gets the container used to synchronize access.
        /// </summary>
        object SyncRoot
        {
            get;
        }

        /// <summary>
        /// Gets the current number of items in this sequence.
        /// </summary>
        int Count
        {
            get;
        }

        /// <summary>
        /// Gets the current maximum number of items in this sequence.
        /// </summary>
        int MaxCount
        {
            get;
        }

        /// <summary>
        /// Gets an item in the sequence using an index.
        /// </summary>
        /// <param name="index">
        /// The index of the wanted item.
        /// O is the oldest entry.
        /// </param>
        /// <returns>
        /// The timed position at the given index.
        /// </returns>
        MenuPositionTimeData this[int index]
        {
            get;
        }

        #endregion

        #region [rgn] Public Methods
        /// <summary>
        /// This method is designed to add a timed position to the list of positions.
        /// The oldest recorded position is removed before insertion.
        /// </summary>
        /// <param name="positionTime">
        /// The timed position to add.
        /// </param>
        void Add(MenuPositionTimeData positionTime);
        #endregion

        #region [rgn] TimeOut
        /// <summary>
        /// Gets or sets the maximum time to hold the positions.
        /// </summary>
        TimeSpan TimeOut
        {
            get;
            set;
        }


        /// <summary>
        /// Removes the last itemm of the recording
        /// </summary>
        void Clear();

        #endregion

        #region [rgn] ScrollingTime Implementation

        /// <summary>
        /// Gets the scrolling time - time between initial and current position
        /// </summary>
        TimeSpan ScrollingTime
        {
            get;
        }

        /// <summary>
        /// Gets the current scrolling speed.
        /// </summary>
        float ScrollingSpeed
        {
            get;
        }

        /// <summary>
        /// Gets the current scrolling acceleration.
        /// </summary>
        float ScrollingAcceleration
        {
            get;
        }
        #endregion

        /// <summary>
		/// Gets the menu item that has been selected.
        /// </summary>
        IMenuItem SelectedMenuItem
        {
            get;
        }
    }
    #endregion
}
