/*
 * Holds a byte payload under a one-byte key and places it in paged virtual memory, splitting it
 * over pages when one page has too little room. Reserve either reserves the whole resource in its
 * page or cuts the payload, hands the rest to a new continuation object with key 0xFF and reserves
 * that one recursively. Size and Write both depend on whether a continuation is set, so splitting
 * must be done before writing. Free releases the chain and joins the payload back together.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
	using Calbelia.StreamPoint.Device.Vmm;
	using Calbelia.Diagnostics.DesignByContract;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using Calbelia.Collections;

	/// <summary>
    /// A memory object that can be mapped into the virtual memory.
	/// This memory object represents a data resource.
	/// </summary>
    [MonitorNavigation("Data Resource")]
    internal class DataResourceMemoryObject : MemoryBlock, IResourceMemoryObject
	{
        /// <summary>
        /// The size in bytes of a non splitted resource's header.
        /// </summary>
        public const int NonSplittedResourceHeaderSize = 2;

        /// <summary>
        /// The size in bytes of a splitted resource's header.
        /// </summary>
        public const int SplittedResourceHeaderSize = 5;

        /// <summary>
        /// The key of this resource. It is written as the first byte of a resource.
        /// </summary>
        private byte m_key;

        /// <summary>
        /// The payload used to fill the memory object with.
        /// </summary>
        private byte[] m_payload;

        /// <summary>
        /// A pointer to the continuation of this resource.
        /// </summary>
        private IResourceMemoryObject m_resourceContinuation;

		#region Construction
        /// <summary>
        /// Protected so only subclasses and the split logic can choose the key; the public
        /// constructor always uses 0xE5.
        /// </summary>
        protected DataResourceMemoryObject(byte key, byte[] payload)
        {
            m_resourceContinuation = null;
            this.m_key = key;
            this.m_payload = payload;
        }

        public DataResourceMemoryObject(byte[] payload)
            : this(0xE5, payload)
		{
		}

		protected DataResourceMemoryObject()
		{
		}
		#endregion

		#region Methods: Public
		public override String ToString()
		{
			return "[Data Resource]";
		}
		#endregion

        #region Methods: IMemoryBlock Members
        /// <inheritdoc/>
        public override int Size
        {
            get
            {
                // Without a continuation the header is key and length (2 bytes); with one it is
                // key, a 3-byte continuation pointer and length (5 bytes). A 10-byte payload
                // therefore takes 12 or 15 bytes.
                if (ContinuationMemoryObject == null)
                {
                    return NonSplittedResourceHeaderSize + Payload.Length;
                }
                else
                {
                    return SplittedResourceHeaderSize + Payload.Length;
                }
            }
        }

        /// <inheritdoc/>
        public override Set Pages
        {
            get
            {
                // Empty while unmapped; once mapped it has this block's page plus whatever the
                // continuation reports, so a split resource lists every page it spans.
                Set result = new Set();

                if (IsMapped)
                {
                    result.Add(Pointer.Page);
                    if (ContinuationMemoryObject != null)
                        result.Add(ContinuationMemoryObject.Pages);
                }

                return result;
            }
        }

        /// <inheritdoc/>
        public override int GetMinSizeToAllocate(IVirtualMemoryManagement virtualMemory)
        {
            // The smallest useful space is either the whole unsplit resource or a split header
            // with at least one payload byte. For a 3-byte payload this is min(6, 5) = 5; for a
            // 10-byte payload it is min(6, 12) = 6.
            return Math.Min(SplittedResourceHeaderSize + 1, NonSplittedResourceHeaderSize + Payload.Length);
        }

        /// <inheritdoc/>
        public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
        {
            int allocatedSize;

            // Allocation and the split are done under the memory's SyncRoot so the free size read
            // from the page cannot change before the reservation.
            lock (virtualMemory.SyncRoot)
            {
                // Allocate.
                if (!IsMapped)
                    Pointer = virtualMemory.Allocate(priority, GetMinSizeToAllocate(virtualMemory), out allocatedSize);

                IMemoryPage page = Pointer.Page;

                // Split example: 20 free bytes and a 30-byte payload fail 20 >= 32, so this block
                // keeps 20 - 5 = 15 bytes and the continuation gets the other 15.
                if (page.FreeSize >= NonSplittedResourceHeaderSize + Payload.Length)
                    page.Reserve(this);
                else
                {
                    byte[] payload = new byte[page.FreeSize - SplittedResourceHeaderSize];
                    System.Buffer.BlockCopy(Payload, 0, payload, 0, payload.Length);
                    byte[] continuationPayload = new byte[Payload.Length - payload.Length];
                    System.Buffer.BlockCopy(Payload, payload.Length, continuationPayload, 0, continuationPayload.Length);

                    // The continuation and shortened Payload are set before page.Reserve(this), so
                    // Size already gives 5 + 15 = 20 at that point, which fills the free space
                    // exactly.
                    ContinuationMemoryObject = new DataResourceMemoryObject((byte)0xFF, continuationPayload);

                    Payload = payload;
                    page.Reserve(this);
                    // The continuation goes through the same Reserve, so a long payload can be
                    // split again into a chain over several pages.
                    ContinuationMemoryObject.Reserve(virtualMemory, priority);
                }
            }
        }

        /// <inheritdoc/>
        public override void Write()
        {
            if (ContinuationMemoryObject == null)
                WriteNonSplitted();
            else
                WriteSplitted();
        }

        /// <inheritdoc/>
        public override void Free()
        {
            // The continuation is kept in a local because the field is cleared below and its
            // Payload is still needed for the join.
            DataResourceMemoryObject continuation = ContinuationMemoryObject as DataResourceMemoryObject;
            // Freeing the continuation first lets it merge its own continuation, so by the join
            // below it holds the whole remaining tail of a chain of any length.
            if (ContinuationMemoryObject != null)
                ContinuationMemoryObject.Free();

            Pointer.Page.Free(this);
            Pointer = Pointer.Null;

            // The split pieces are joined back so a later Reserve starts from the whole payload.
            if (continuation != null)
            {
                byte[] payload = new byte[Payload.Length + continuation.Payload.Length];
                System.Buffer.BlockCopy(Payload, 0, payload, 0, Payload.Length);
                System.Buffer.BlockCopy(continuation.Payload, 0, payload, Payload.Length, continuation.Payload.Length);
                Payload = payload;
                ContinuationMemoryObject = null;
            }
        }
        #endregion

        #region Properties: Monitor
        [MonitorProperty("Properties", false), ReadOnly(true)]
        public byte Key
        {
            get
            {
                return m_key;
            }
            set
            {
                m_key = value;
            }
        }

        [MonitorProperty("Properties", false), ReadOnly(true)]
        public byte[] Payload
        {
            get
            {
                return m_payload;
            }
            set
            {
                m_payload = value;
            }
        }

        /// <inheritdoc/>
        public bool IsSplitable
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc/>
        [MonitorNavigation("Resource Continuation"), MonitorProperty("Properties", "Resource Continuation", false), ReadOnly(true)]
        public IResourceMemoryObject ContinuationMemoryObject
        {
            get
            {
                return m_resourceContinuation;
            }
            set
            {
                m_resourceContinuation = value;
            }
        }
        #endregion

        #region Methods: Protected
        private void WriteNonSplitted()
        {
            Pointer pointer = Pointer;
            // Convert.ToByte throws OverflowException for a length above 255, so a single piece
            // must hold at most 255 payload bytes.
            pointer.Page.Write(this, 0, new byte[] { Key, System.Convert.ToByte(Payload.Length) });
            pointer = Pointer;
            pointer.Page.Write(this, NonSplittedResourceHeaderSize, Payload);
        }

        private void WriteSplitted()
        {
            IMemoryPage page = Pointer.Page;
            // The key is written in its continuation form, then the continuation's pointer at
            // offsets 1 to 3, the piece length at 4 and the payload from offset 5.
            page.Write(this, 0, MediaRemote.Key.ConvertToContinuationKey(Key));
            page.Write(this, 1, (byte[])ContinuationMemoryObject.Pointer);
            page.Write(this, 4, new byte[] { System.Convert.ToByte(Payload.Length) });
            page.Write(this, 5, Payload);

        }
        #endregion
    }
}
