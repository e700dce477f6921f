/*
 * Wraps the native C runtime's start and stop calls. Each failure becomes a CrtDllException: a
 * zero result, or any exception the native call throws. DeviceManager's static constructor calls
 * Initialize, and TerminateCrtDll calls Terminate.
 */
namespace Calbelia.Doco.Wrapper
{
    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.Diagnostics.Log;
    using System;
    using System.Runtime.CompilerServices;

    public partial class CrtDll
    {
        public static void Initialize()
        {
            try
            {
                // A zero return from the native call signals failure.
                if (__crt_dll_initialize() == 0)
                {
                    throw new CrtDllException("Unable to initialize C Runtime");
                }
            }
            catch (Exception exception)
            {
                throw new CrtDllException("Unable to initialize C Runtime", exception);
            }
        }

        public static void Terminate()
        {
            try
            {
                if (__crt_dll_terminate() == 0)
                {
                    throw new CrtDllException("Unable to terminate C Runtime");
                }
            }
            catch (Exception exception)
            {
                throw new CrtDllException("Unable to terminate C Runtime", exception);
            }
        }
    }
}
