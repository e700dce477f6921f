#region System
using System;
using Calbelia.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Xml;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;

using Calbelia.StreamPoint.Source.Core;


#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    /// <summary>
    /// This class is used to keep track of current menu usage, mainly to
    /// invalidate useless blocks of memory.
    /// </summary>
    /// <remarks>
    /// This class woull have been much easier to make if menu items had
    /// a reference on their parent.
    /// </remarks>
    internal interface IMenuTracking
    {
        #region [rgn] Properties

        #region [rgn] RootMenu Property

        /// <summary>
        /// Gets/sets the current root menu to in the tracker.
        /// </summary>
        /// <value>The current root menu in the tracker.</value>
        IRootMenu RootMenu
        {
            get;
            set;
        }

        #endregion

        #region [rgn] SelectedMenuItem Property
        /// <summary>
        /// Gets/sets the current selected menu item in the tracker.
        /// </summary>
        /// <value>The current selected menu item in the tracker.</value>
        IMenuItem SelectedMenuItem
        {
            get;
            set;
        }
        #endregion

        #region [rgn] UsefulMenuMemoryPages Property
        /// <summary>
        /// Gets/sets the current set of useful menu memory pages in the tracker.
        /// </summary>
        /// <value>The current set of useful menu memory pages in the tracker.</value>
        Set UsefulMenuMemoryPages
        {
            get;
        }
        #endregion

        #region [rgn] FatsScrollRequested Property
        /// <summary>
        /// Gets whether the user has stopped on the menu item needed.
        /// </summary>
        /// <value><c>true</c> if the user has stopped on the note, <c>false</c> otherwise.</value>
        bool FastScrollRequested
        {
            get;
        }
        #endregion

        #endregion

        #region [rgn] Events
        /// <summary>
        /// Occurs when the fast scrolling algorithm is done.
        /// </summary>
        event EventHandler Idle;
        #endregion

        #region [rgn] Public Methods
        /// <summary>
        /// Treats a page fault on the memory pages corresponding to the 
        /// scrolling. If there is no active scrolling for the time needed,
        /// it returns false.
        /// </summary>
        /// <param name="virtualAddress">
        /// The virtual address in memory where the fault occurred.
        /// </param>
        /// <returns>
        /// <code>true</code> if the virtual address reveals a memory page needed
        /// by the fast scrolling algorithm, <code>false</code> otherwise.
        /// </returns>
        bool ProcessScrollingFastPageFault(int virtualAddress);
        #endregion

        #region [rgn] Reset Method

        /// <summary>
        /// Resets the menu tracking algorithm.
        /// </summary>
        void Reset();

        #endregion
    }
}
