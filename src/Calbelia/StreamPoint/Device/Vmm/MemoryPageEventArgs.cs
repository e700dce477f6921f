/*
 * Event data carrying a page's virtual base address. The property that reads it is private, so
 * only this class can see the value.
 */
using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    public class MemoryPageEventArgs : EventArgs
    {
        #region Instance Constructors/Destructor
        public MemoryPageEventArgs(int virtualBaseAddress)
        {
            m_virtualBaseAddress = virtualBaseAddress;
        }
        #endregion

        #region Instance Properties
        private int VirtualBaseAddress
        {
            get
            {
                return m_virtualBaseAddress;
            }
        }
        #endregion

        #region Instance Fields
        private int m_virtualBaseAddress;
        #endregion
    }
}
