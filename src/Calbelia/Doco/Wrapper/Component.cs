/*
 * Base class for wrappers that own native memory. It provides a dispose-once pattern guarded by an
 * atomic flag, and helpers that read zero-terminated native strings into managed strings.
 * Subclasses override Dispose(bool) to release their own native pointers.
 */
namespace Calbelia.Doco.Wrapper
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;

    public class Component : IDisposable
    {
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 0 until the first Dispose() call, then 1; it is only written through Interlocked so
        /// concurrent callers agree.
        /// </summary>
        private int m_disposed;

        protected Component()
        {
            m_disposed = 0;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Dispose() below passes true, which this assertion expects.
            Calbelia.Diagnostics.DesignByContract.Assert.IsTrue(disposing);
            Log.LogMethodEntry(new object[] { this.ToString() });
        }

        public virtual void Dispose()
        {
            // The exchange sets the flag to 1 only if it was 0 and returns the old value, so the
            // first call sees 0 and disposes, and later calls see 1 and do nothing.
            if (Interlocked.CompareExchange(ref m_disposed, 1, 0) != 1)
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public bool Disposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (m_disposed != 0);
            }
        }

        protected static unsafe string ToManaged(sbyte* s)
        {
            IntPtr ptr = new IntPtr((void*) s);
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
        }

        protected static unsafe string ToManaged(ushort* s)
        {
            IntPtr ptr = new IntPtr((void*) s);
            return System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr);
        }
    }
}
