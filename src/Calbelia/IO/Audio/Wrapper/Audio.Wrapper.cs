using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using Calbelia.Diagnostics.Log;

namespace Calbelia.IO.Audio.Wrapper
{
    /// <summary>Represents a managed wrapper around the native CMixerControl class. The native CMixerControl class usually represents volume or mute settings of a Mixer Line.</summary>
    public partial class MixerControl : Component
    {
        private unsafe CMixerControl* m_native;

        /// <summary>Returns the Name of the Mixer Control.</summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>Deletes the native mixer control.</summary>
        protected override unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The pointer is copied and the field cleared before the delete, so a second Dispose
            // call finds null and never deletes the same native object twice.
            CMixerControl* staticMixerControlPtr = m_native;
            m_native = null;
            if (null != staticMixerControlPtr)
            {
                Module.delete(staticMixerControlPtr);
            }
            base.Dispose(disposing);
        }
    }


    /// <summary>Represents a managed wrapper around the native mixer line class. A Mixer Line usually represents output devices or sources such as Speaker Volume or Record Gain.</summary>
    public partial class MixerLine : Component
    {
        private unsafe NativeMixerLine* m_native;

        /// <summary>Returns the Name of the Mixer Line.</summary>
        public override string ToString()
        {
            return Name;
        }
    }


    /// <summary>Represents a managed wrapper around the native mixer class. A Mixer usually represents an audio device attached to the computer.</summary>
    public partial class Mixer : Component
    {
        private unsafe NativeMixer* m_native;

        /// <summary>Returns the Name of the Mixer.</summary>
        public override string ToString()
        {
            return Name;
        }
    }


    /// <summary>Represents a managed wrapper around the native mixers class, which enumerates the mixers of the audio devices on the computer. The <see cref="Component.Dispose()">Dispose</see> method has to be called explicitly.</summary>
    public partial class Mixers : Component
    {
        /// <summary>Creates the log and calls CrtDll.Initialize.</summary>
        static Mixers()
        {
            Log = new Log();
            // This runs once, before the first Mixers member is used. If it throws, the type
            // initializer fails and the Mixers type cannot be used in this application domain.
            CrtDll.Initialize();
        }

        /// <summary>Calls CrtDll.Terminate.</summary>
        public static void TerminateCrtDll()
        {
            // This is never called automatically. It pairs with the Initialize call in the static
            // constructor, so callers invoke it once, after every Mixers instance has been
            // disposed.
            CrtDll.Terminate();
        }

        [NonSerialized] private static Log Log;
        private unsafe NativeMixers* m_native;

        /// <summary>A standard implementation of the dispose pattern.</summary>
        protected override unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (null != m_native)
            {
                try
                {
                    NativeMixers* staticMixersPtr = m_native;
                    if (null != staticMixersPtr)
                    {
                        Module.fp(staticMixersPtr, 1u);
                    }
                }
                catch (SEHException sehException)
                {
                    // A structured exception from native code is logged instead of rethrown, so
                    // base.Dispose below still runs.
                    Log.Error(sehException);
                }
                // The field is cleared even when the native call throws an SEHException, so the
                // pointer is never passed to native code a second time.
                m_native = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>Enumerates all mixers on the audio device for a device type.</summary>
        public unsafe void Enumerate(MixerObjectType objectType, IntPtr wnd)
        {
            // The wrapped pointer is cast to CMixers* for this native call. The window handle is
            // passed as a raw pointer and is not checked for zero here.
            Module.hu((CMixers*)m_native, (int)objectType, (HWND__*)wnd.ToPointer());
        }

        /// <summary>Called when Mixer device information is retrieved during a call to <see cref="Enumerate"/>.</summary>
        public virtual void OnMixer(MixerObjectType type, int id, IntPtr hWnd)
        {
        }
    }


    [Serializable]
    public class CrtDllException : ApplicationException
    {
        /// <summary>
        /// This constructor is needed so a [Serializable] exception can be deserialized.
        /// </summary>
        public CrtDllException(SerializationInfo info, StreamingContext context) : base(info, context)
        {}

        public CrtDllException(string message, Exception innerException) : base(message, innerException)
        {}

        public CrtDllException(string message) : base(message)
        {}

        public CrtDllException()
        {}
    }


    /// <summary>Interface to the C Run Time DLL.</summary>
    public class CrtDll
    {
        /// <summary>Initializes the C Runtime Dll. If failure occurs, throws an exception.</summary>
        public static void Initialize()
        {
            try
            {
                if (0 == Module.__crt_dll_initialize())
                {
                    throw new CrtDllException("Unable to initialize C Runtime");
                }
            }
            catch (Exception innerException)
            {
                // Any failure, including the CrtDllException thrown just above, is wrapped again,
                // so callers always receive a CrtDllException, possibly with another
                // CrtDllException as the inner exception.
                throw new CrtDllException("Unable to initialize C Runtime", innerException);
            }
        }

        /// <summary>Shuts down the C Runtime dll. If failure occurs, throws an exception.</summary>
        public static void Terminate()
        {
            try
            {
                if (0 == Module.__crt_dll_terminate())
                {
                    throw new CrtDllException("Unable to terminate C Runtime");
                }
            }
            catch (Exception innerException)
            {
                // As in Initialize, every failure comes back wrapped in a CrtDllException.
                throw new CrtDllException("Unable to terminate C Runtime", innerException);
            }
        }
    }


    /// <summary>Base class for a wrapper that is usually a pointer to an unmanaged type. As it is a pointer to a native type, memory management must be taken care of with the dispose pattern, and a derived class overrides the Dispose method to delete its native type.</summary>
    public class Component : IDisposable
    {
        [NonSerialized] private static Log Log;

        static Component()
        {
            Log = new Log();
        }

        private int m_disposed = 0;

        /// <summary>Common protected constructor to all components of this API.</summary>
        protected Component()
        {
        }

        /// <summary>Override this method to perform your own disposing of resources. This method will only be called once.</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>Calls Dispose in a thread safe manner.</summary>
        public virtual void Dispose()
        {
            // CompareExchange sets the flag from 0 to 1 atomically, so only the first caller sees
            // 0 and runs Dispose(true); every later or concurrent caller sees 1 and does nothing.
            if (Interlocked.CompareExchange(ref m_disposed, 1, 0) != 1)
            {
                Dispose(true);
                // After an explicit dispose the finalizer has nothing left to free, so
                // finalization is suppressed.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>Use this property to determine if the API Wrapper has been disposed or not.</summary>
        public bool Disposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Any nonzero value counts as disposed; Dispose only ever stores 1.
                if (m_disposed == 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>Converts an &amp;#60;sbyte*&amp;#62; string, into the default .NET &amp;#60;string&amp;#62; type.</summary>
        protected static unsafe string ToManaged(sbyte* s)
        {
            IntPtr ptr;
            ptr = default(IntPtr);
            ptr = new IntPtr((void*)s);
            // The native string is read as a null-terminated ANSI string in the system code page.
            return Marshal.PtrToStringAnsi(ptr);
        }

        /// <summary>Converts an &amp;#60;unsigned short*&amp;#62; string, into the default .NET &amp;#60;string&amp;#62; type.</summary>
        protected static unsafe string ToManaged(ushort* s)
        {
            IntPtr ptr;
            ptr = default(IntPtr);
            ptr = new IntPtr((void*)s);
            // The native string is read as a null-terminated UTF-16 string.
            return Marshal.PtrToStringUni(ptr);
        }
    }
}
