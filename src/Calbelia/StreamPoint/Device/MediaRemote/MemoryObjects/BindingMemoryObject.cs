namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
	using Calbelia.StreamPoint.Device.Vmm;
	using System;
	using Action = Calbelia.StreamPoint.Device.MediaRemote.Action;
	using System.ComponentModel;

    /// <summary>
    /// A memory object that can be mapped into the virtual memory.
    /// This memory object represents a <see cref="Binding"/>.
    /// </summary>
    [MonitorNavigation("Binding")]
    internal sealed class BindingMemoryObject : MemoryBlock, IBindingMemoryObject
    {
        #region Fields

        /// <summary>
        /// The binding represented by this memory object.
        /// </summary>
        private IBinding m_binding;

        /// <summary>
        /// A pointer to the next binding in the virtual memory.
        /// </summary>
        private IBindingMemoryObject m_next;

        #endregion

        #region Construction

        private BindingMemoryObject()
        {
        }

        public BindingMemoryObject(IBinding binding)
        {
            m_binding = binding;
        }

        #endregion

        #region Methods: Public

        public override String ToString()
        {
            return Binding.ToString();
        }

        #endregion

        #region Properties: Public

        /// <inheritdoc/>
        public override int Size
        {
            get
            {
                // Layout is one event byte at offset 0, a three-byte next pointer at offsets 1 to
                // 3, then the actions from offset 4.
                int size = 4;

                foreach (Action action in this.Binding.Actions)
                {
                    // Each action takes one code byte plus its parameter bytes, so two actions
                    // with 2 and 0 parameters give 4 + 3 + 1 + 1 = 9 bytes.
                    size += 1 + action.Parameters.Length;
                }
                size += 1;  // +1 for trailing '00' byte

                return size;
            }
        }

        /// <inheritdoc/>
        public override void Write()
        {
            IMemoryPage page = Pointer.Page;

            // Write event to be bound.
            page.Write(this, 0, Binding.HardwareEvent);

            // Write pointer to next binding.
            page.Write(this, 1, (byte[])((NextMemoryObject != null) ? NextMemoryObject.Pointer : Pointer.Null));

            // Write actions.
            int offset = 4;
            foreach (Action action in this.Binding.Actions)
            {
                page.Write(this, offset, action.Code);
                page.Write(this, offset + 1, action.Parameters);
                offset += 1 + action.Parameters.Length;
            }
            // The zero byte ends the action list; Size counts it, so Write and Size must stay in
            // step when the layout changes.
            page.Write(this, offset, (Byte)0x00);
        }

        #endregion

        #region Properties: Monitor

        [MonitorProperty("Properties", false), ReadOnly(true)]
        public IBinding Binding
        {
            get
            {
                return m_binding;
            }
            set
            {
                m_binding = value;
            }
        }

        [MonitorNavigation("Next Binding"), MonitorProperty("Properties", "Next Binding", false), ReadOnly(true)]
        public IBindingMemoryObject NextMemoryObject
        {
            get
            {
                return m_next;
            }
            set
            {
                m_next = value;
            }
        }
        #endregion
    }
}
