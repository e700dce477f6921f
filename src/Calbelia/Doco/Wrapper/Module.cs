    /*
     * Static helpers let the managed wrapper call into native Windows, C runtime and device code,
     * and re-create small pieces of native string and buffer handling by reading raw memory at
     * fixed offsets. Managed DeviceManager, Log, Dongle and Satellite objects are exposed to
     * native structures through GCHandles stored as 32-bit ints: a Create call allocates a handle,
     * a Get call resolves it, and a matching Free call releases it and zeroes the slot. String
     * helpers move between a string object's buffer pointer and the 16-byte header in front of it.
     * Temp and conversion buffers use inline storage for up to 128 bytes and the heap beyond that.
     * Conversion and heap-buffer failures surface as exceptions, with ThrowLastError turning Win32
     * errors into HRESULTs that ThrowHResult hands to MFC's throw routines.
     */
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using ATL;
    using Calbelia.Diagnostics.Log;
    using Calbelia.Doco.Wrapper;
    using Calbelia.Native;
    using std;

    internal partial class Module
    {
        /// <summary>
        /// The kernel32 and user32 imports bind by name to the Windows API with the stdcall
        /// convention, while the msvcr90 imports use cdecl. SuppressUnmanagedCodeSecurity drops the
        /// per-call security stack walk on each of these transitions.
        /// </summary>
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int InterlockedExchange(int* target, int value);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern uint GetACP();
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int GetLocaleInfoA(uint locale, uint lcType, sbyte* lcData, int cchData);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern uint GetThreadLocale();
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int GetVersionExA(_OSVERSIONINFOA* versionInfo);
        /// <summary>
        /// Entries marked MethodImplOptions.Unmanaged name no DLL; they bind to native functions
        /// inside this same module, so their signatures must match those native definitions
        /// exactly, including pointer widths.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern void AfxThrowOleException(int hr);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern void AfxThrowMemoryException();
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int InterlockedIncrement(int* addend);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int InterlockedDecrement(int* addend);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int NativeExceptionCode(Calbelia.Native.Exception* exception);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint Win32ExceptionError(Calbelia.Native.Win32Exception* exception);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe ATL.a* NativeExceptionMessage(Calbelia.Native.Exception* exception, ATL.a* message);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DeviceManagerShutdown(CDeviceManager* manager);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DeviceManagerInitialize(CDeviceManager* manager);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void delete(void* pointer);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ReleaseNative(void* pointer);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int _DllMainCRTStartup(void* instance, uint reason, void* reserved);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern void Sleep(uint milliseconds);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern uint GetCurrentThreadId();
        /// <summary>
        /// These msvcr90 entry points are the C++ runtime hooks for registering, filtering and
        /// rethrowing native C++ exception objects; every argument is a raw pointer into runtime
        /// exception structures.
        /// </summary>
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern int __CxxQueryExceptionSize();
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildCatchObject);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe CDeviceManager* ConstructDeviceManager(CDeviceManager* manager);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* @new(uint size);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern void NativeStaticInitialize();
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleGetAddresses(CDongle* dongle, CBtAddresses* addresses);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleSelectAddress(CDongle* dongle, j* address);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleReleaseAddress(CDongle* dongle, j* address);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleOpen(CDongle* dongle);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleClose(CDongle* dongle);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleReset(CDongle* dongle);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DongleSetAddressFlag(CDongle* dongle, j* address, byte flag);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe CDongle* ConstructDongle(CDongle* dongle, j* address);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern void DongleStaticInitialize();
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe CSatellite* ConstructSatellite(CSatellite* satellite, j* address, j* masterAddress);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern void SatelliteStaticInitialize();
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* malloc(uint size);
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void free(void* memory);
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern int _resetstkoflw();
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByteStr, int multiByteLength, ushort* wideCharStr, int wideCharLength);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, ushort* wideCharStr, int wideCharLength, sbyte* multiByteStr, int multiByteLength, sbyte* defaultChar, int* usedDefaultChar);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern uint GetLastError();
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern uint GetVersion();
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int lstrcmpiA(sbyte* string1, sbyte* string2);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int lstrlenW(ushort* text);
        [DllImport("msvcr90", CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort* wcscpy(ushort* destination, ushort* source);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int lstrlenA(sbyte* text);
        [DllImport("user32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* CharLowerA(sbyte* text);
        [DllImport("user32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* CharUpperA(sbyte* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void NativeAssignString(sbyte* destination, sbyte* source);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* NativeCopyString(sbyte* destination, sbyte* source, uint count);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* NativeAppendString(sbyte* destination, sbyte* source, uint count);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ac* AssignFormatString(std.ac* self, std.ac* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.Native.ah* ConstructUsbMessage(Calbelia.Native.ah* self, short value);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe IAtlStringMgr* AfxGetStringManager();
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* StringCStr(std.b* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.e* AssignWideString(std.e* self, std.e* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint StringSize(std.b* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* StringPointer(std.b* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WideStringAssign(std.e* text, sbyte* source, uint count);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.c* AssignNarrowString(std.c* self, std.c* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.d* AssignShortString(std.d* self, std.d* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint WideStringLength(std.e* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* FormatUnsigned(uint value, sbyte* buffer);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.Native.ae* ConstructEventNotification(Calbelia.Native.ae* self, short value);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe LRefCount* CopyRefCount(LRefCount* self, LRefCount* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* DeleteRefCount(LRefCount* self, uint flags);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ReleaseRefCount(LRefCount* self);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ax* ConstructAllocatorItem(std.ax* self, std.e* value);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StringSetEnd(std.b* text, uint count);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint StringCapacity(std.b* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* WideStringAt(std.e* text, uint index);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int CompareStringA(uint locale, uint flags, sbyte* string1, int count1, sbyte* string2, int count2);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StringTidy(std.b* text, bool built, uint newSize);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* StringErase(std.b* text, uint offset, uint count);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StringCopy(std.b* text, uint offset, uint count);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetEnvironmentVariableA(sbyte* name, sbyte* buffer, uint size);
        [DllImport("kernel32", CallingConvention=CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int GetStringTypeExA(uint locale, uint infoType, sbyte* source, int count, ushort* charType);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StringClear(std.b* text);
        /// <summary>
        /// MarshalAs U1 makes the managed bool come from a single native byte rather than a
        /// four-byte value.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool StringGrow(std.b* text, uint newSize, bool trim);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DestroyLogicError(logic_error* error);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* LogicErrorMessage(logic_error* error);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* StringBuffer(std.b* text);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* DeleteLogicError(logic_error* error, uint flags);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* StringAssignRange(std.b* self, std.b* source, uint offset, uint count);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* ConstructStringCopy(std.b* self, std.b* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe logic_error* ConstructLogicErrorCopy(logic_error* self, logic_error* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SpecialName, SuppressUnmanagedCodeSecurity]
        public static extern unsafe length_error* ConstructLengthErrorCopy(length_error* self, length_error* other);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* DeleteLengthError(length_error* error, uint flags);
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DestroyLengthError(length_error* error);

        /// <summary>
        /// Returns the constant 3 regardless of thread or system settings; no other value comes
        /// from here.
        /// </summary>
        public static uint GetConversionCodePage()
        {
            return 3;
        }

        /// <summary>
        /// Treats the pointer slot as a 32-bit int so that kernel32's InterlockedExchange can swap
        /// it atomically, and returns the slot's previous content. This holds only where pointers
        /// are four bytes wide, which the int casts throughout this class also rely on.
        /// </summary>
        public static unsafe void* InterlockedExchangePointer(void** pp, void* pNew)
        {
            return (void*) Module.InterlockedExchange((int*) pp, (int) pNew);
        }

        /// <summary>
        /// -2147024882 is 0x8007000E, the E_OUTOFMEMORY HRESULT that ThrowOutOfMemory also passes.
        /// That one value goes to MFC's memory exception. Every other code, including zero and
        /// success codes, goes to AfxThrowOleException.
        /// </summary>
        public static void ThrowHResult(int hr)
        {
            if (hr == -2147024882)
            {
                Module.AfxThrowMemoryException();
            }
            Module.AfxThrowOleException(hr);
        }

        /// <summary>
        /// A string object holds one pointer to its character buffer, and the CStringData header
        /// sits in the 16 bytes just before that buffer, so subtracting 0x10 recovers the header.
        /// Example: a buffer at 0x1010 gives a header at 0x1000. AttachStringData and
        /// GetStringDataBuffer apply the inverse, adding 0x10.
        /// </summary>
        public static unsafe CStringData* GetStringData(ATL.g* self)
        {
            return (CStringData*) (*(int*) self - 0x10);
        }

        /// <summary>
        /// Reads the int at header offset 12, the same field AddRef increments atomically. Only a
        /// negative value reports locked, so 1 or more is unlocked and -1 is locked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsLocked(CStringData* self)
        {
            return (*(int*) ((byte*) self + 12) < 0);
        }

        /// <summary>
        /// Stores the buffer address (header plus 16), not the header itself, so GetStringPointer
        /// on the same object yields the characters directly.
        /// </summary>
        public static unsafe void AttachStringData(ATL.g* self, CStringData* pData)
        {
            *(int*) self = (int) ((byte*) pData + 0x10);
        }

        public static unsafe void* GetStringDataBuffer(CStringData* self)
        {
            return (void*) ((byte*) self + 0x10);
        }

        /// <summary>
        /// Uses the same out-of-memory HRESULT that ThrowHResult checks for, so it always ends in
        /// MFC's memory exception rather than an OLE exception.
        /// </summary>
        public static void ThrowOutOfMemory()
        {
            Module.ThrowHResult(-2147024882);
        }

        /// <summary>
        /// Returns the object's first four bytes as a character pointer. No header arithmetic is
        /// needed, because the object stores the buffer address itself.
        /// </summary>
        public static unsafe sbyte* GetStringPointer(ATL.g* self)
        {
            return (sbyte*) *(int*) self;
        }

        /// <summary>
        /// Steps back 16 bytes from the source's buffer to its header, passes that header to ef,
        /// and points self at 16 bytes past the header ef returns. Self's previous content is
        /// overwritten without being read.
        /// </summary>
        [SpecialName]
        public static unsafe ATL.a* CopyString(ATL.a* self, ATL.a* strSrc)
        {
            CStringData* data = Module.ef((CStringData*) (*(int*) strSrc - 0x10));
            *(int*) self = (int) ((byte*) data + 0x10);
            return self;
        }

        /// <summary>
        /// Same header-to-buffer steps as CopyString, on the simple-string type. The source is read
        /// completely before self is written, so passing one object as both arguments yields a
        /// consistent result.
        /// </summary>
        [SpecialName]
        public static unsafe ATL.g* CopySimpleString(ATL.g* self, ATL.g* strSrc)
        {
            CStringData* data = (CStringData*) (*(int*) strSrc - 0x10);
            *(int*) self = (int) ((byte*) Module.ef(data) + 0x10);
            return self;
        }

        /// <summary>
        /// Atomically increments the int at header offset 12, the field IsLocked tests for a
        /// negative value.
        /// </summary>
        public static unsafe void AddRef(CStringData* self)
        {
            Module.InterlockedIncrement((int*) ((byte*) self + 12));
        }

        /// <summary>
        /// Forwards the same pointer to the native DeviceManagerInitialize with no further work.
        /// </summary>
        public static unsafe void InitializeDeviceManager(CDeviceManager* self)
        {
            Module.DeviceManagerInitialize(self);
        }

        public static unsafe void OnDongleAdded(CDeviceManager* self, j* address)
        {
        }

        public static unsafe void OnDongleRemoved(CDeviceManager* self, j* address)
        {
        }

        public static unsafe void OnDongleOpened(CDeviceManager* self, j* address)
        {
        }

        public static unsafe void OnDongleClosed(CDeviceManager* self, j* address)
        {
        }

        public static unsafe void OnDongleReset(CDeviceManager* self, j* address)
        {
        }

        public static unsafe void OnDongleFailed(CDeviceManager* self, j* address)
        {
        }

        public static unsafe void OnSatelliteAdded(CDeviceManager* self, j* address, j* masterAddress)
        {
        }

        public static unsafe void OnSatelliteRemoved(CDeviceManager* self, j* address, j* masterAddress)
        {
        }

        public static unsafe void OnSatelliteConnected(CDeviceManager* self, j* address, j* masterAddress)
        {
        }

        public static unsafe void OnSatelliteDisconnected(CDeviceManager* self, j* address, j* masterAddress)
        {
        }

        public static unsafe void OnSatellitePaired(CDeviceManager* self, j* address, j* masterAddress)
        {
        }

        public static unsafe void OnSatelliteUnpaired(CDeviceManager* self, j* address, j* masterAddress)
        {
        }

        public static unsafe void OnDongleUpdated(CDeviceManager* self, j* address)
        {
        }

        /// <summary>
        /// Allocates a normal GCHandle so the managed DeviceManager stays reachable while only
        /// native memory refers to it, and stores the handle value in the first four bytes of self.
        /// The handle lives until FreeDeviceManagerHandle, so each create needs exactly one
        /// matching free; otherwise the manager is never collected.
        /// </summary>
        [SpecialName]
        public static unsafe m* CreateDeviceManagerHandle(m* self, DeviceManager manager)
        {
            GCHandle handle = GCHandle.Alloc(manager);
            IntPtr ptr = (IntPtr) handle;
            *(int*) self = ptr.ToInt32();
            return self;
        }

        /// <summary>
        /// Rebuilds the GCHandle from the stored int, frees it, then zeroes the slot so no stale
        /// handle value remains in native memory. A second call would convert zero back into a
        /// GCHandle, and that conversion throws.
        /// </summary>
        public static unsafe void FreeDeviceManagerHandle(m* self)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) self);
            handle.Free();
            *(int*) self = 0;
        }

        /// <summary>
        /// Resolves the stored handle back to the managed DeviceManager. This is valid only between
        /// CreateDeviceManagerHandle and FreeDeviceManagerHandle.
        /// </summary>
        public static unsafe DeviceManager GetDeviceManager(m* self)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) self);
            return (DeviceManager) handle.Target;
        }

        /// <summary>
        /// Same handle-in-four-bytes scheme as the device manager slot, applied to a Log.
        /// </summary>
        [SpecialName]
        public static unsafe l* CreateLogHandle(l* self, Calbelia.Diagnostics.Log.Log log)
        {
            GCHandle handle = GCHandle.Alloc(log);
            IntPtr ptr = (IntPtr) handle;
            *(int*) self = ptr.ToInt32();
            return self;
        }

        /// <summary>
        /// Copy construction takes the target of other's handle and allocates a second, independent
        /// handle to it. Source and copy each own a handle, each must be released by its own
        /// FreeLogHandle, and freeing one leaves the other usable.
        /// </summary>
        [SpecialName]
        public static unsafe l* CreateLogHandle(l* self, l* other)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) other);
            GCHandle handle2 = GCHandle.Alloc(handle.Target);
            IntPtr ptr = (IntPtr) handle2;
            *(int*) self = ptr.ToInt32();
            return self;
        }

        /// <summary>
        /// Frees only this slot's handle and zeroes it. A copy made by the overload above keeps its
        /// own handle.
        /// </summary>
        public static unsafe void FreeLogHandle(l* self)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) self);
            handle.Free();
            *(int*) self = 0;
        }

        /// <summary>
        /// Casts the handle's target back to Log; the slot must hold a live handle from one of the
        /// CreateLogHandle overloads.
        /// </summary>
        public static unsafe Calbelia.Diagnostics.Log.Log GetLog(l* self)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) self);
            return (Calbelia.Diagnostics.Log.Log) handle.Target;
        }

        [SpecialName]
        public static unsafe CBtAddresses* InitializeAddresses(CBtAddresses* self)
        {
            return self;
        }

        /// <summary>
        /// Returns the fixed value 0x46d without reading the dongle, so every dongle reports the
        /// same vendor id.
        /// </summary>
        public static unsafe int GetVendorId(CDongle* self)
        {
            return 0x46d;
        }

        /// <summary>
        /// The dongle state is the int at byte offset 8 of the native object. Offsets 12 and 16,
        /// read by the two getters below, hold character pointers that are returned as they are.
        /// </summary>
        public static unsafe int GetDongleState(CDongle* self)
        {
            return *(int*) ((byte*) self + 8);
        }

        public static unsafe sbyte* GetDongleId(CDongle* self)
        {
            return (sbyte*) *(int*) ((byte*) self + 12);
        }

        public static unsafe sbyte* GetDongleFullId(CDongle* self)
        {
            return (sbyte*) *(int*) ((byte*) self + 16);
        }

        /// <summary>
        /// Bit 0 of flags decides whether the memory is also released with delete after gf runs.
        /// With flags 0, only gf is called and the memory stays allocated. The pointer is returned
        /// either way and must not be dereferenced after a delete.
        /// </summary>
        public static unsafe void* DestroyNativeDongle(Calbelia.Doco.Wrapper.NativeDongle* self, uint flags)
        {
            Module.gf(self);
            if ((flags & 1) != 0)
            {
                Module.delete(self);
            }
            return self;
        }

        /// <summary>
        /// Stores a GCHandle to the managed Dongle in the first four bytes of the u slot.
        /// FreeDongleHandle releases it and must run exactly once per create.
        /// </summary>
        [SpecialName]
        public static unsafe u* CreateDongleHandle(u* self, Calbelia.Doco.Wrapper.Dongle dongle)
        {
            GCHandle handle = GCHandle.Alloc(dongle);
            IntPtr ptr = (IntPtr) handle;
            *(int*) self = ptr.ToInt32();
            return self;
        }

        public static unsafe void FreeDongleHandle(u* self)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) self);
            handle.Free();
            *(int*) self = 0;
        }

        /// <summary>
        /// The number of valid entries is the int at offset 96, which lies after the address array
        /// that GetAddress indexes.
        /// </summary>
        public static unsafe int GetAddressCount(CBtAddresses* self)
        {
            return *(int*) ((byte*) self + 96);
        }

        /// <summary>
        /// Entries are 6 bytes each, packed from the start of the object, with no bounds check.
        /// Example: index 2 gives offset 12, and indices 0 through 15 (offsets 0 to 90) fit before
        /// the count at offset 96. Callers must keep index below GetAddressCount.
        /// </summary>
        public static unsafe j* GetAddress(CBtAddresses* addresses, int index)
        {
            return (j*) ((byte*) addresses + index * 6);
        }

        /// <summary>
        /// Runs the native satellite constructor in place, then stores a GCHandle to the managed
        /// Satellite at byte offset 12, so native code holding the satellite can reach its managed
        /// wrapper. ReleaseNativeSatellite frees that handle.
        /// </summary>
        [SpecialName]
        public static unsafe Calbelia.Doco.Wrapper.NativeSatellite* ConstructNativeSatellite(Calbelia.Doco.Wrapper.NativeSatellite* self, Calbelia.Doco.Wrapper.Satellite @managed, j* address, j* masterAddress)
        {
            Module.ConstructSatellite((CSatellite*) self, address, masterAddress);
            int* satellitePtr = (int*) ((byte*) self + 12);
            GCHandle handle = GCHandle.Alloc(@managed);
            IntPtr ptr = (IntPtr) handle;
            *satellitePtr = ptr.ToInt32();
            return self;
        }

        /// <summary>
        /// Frees the managed handle first, then deletes the memory only when bit 0 of flags is set.
        /// The returned pointer must not be dereferenced after a delete.
        /// </summary>
        public static unsafe void* DestroyNativeSatellite(Calbelia.Doco.Wrapper.NativeSatellite* self, uint flags)
        {
            Module.ReleaseNativeSatellite(self);
            if ((flags & 1) != 0)
            {
                Module.delete(self);
            }
            return self;
        }

        /// <summary>
        /// Reads the handle from offset 12, frees it and zeroes the slot. A second call would find
        /// zero there, and converting zero to a GCHandle throws.
        /// </summary>
        public static unsafe void ReleaseNativeSatellite(Calbelia.Doco.Wrapper.NativeSatellite* self)
        {
            int* satellitePtr = (int*) ((byte*) self + 12);
            GCHandle handle = (GCHandle) new IntPtr(*satellitePtr);
            handle.Free();
            *satellitePtr = 0;
        }

        /// <summary>
        /// Same handle scheme for the w slot, which holds a managed Satellite; FreeSatelliteHandle
        /// releases it once per create.
        /// </summary>
        [SpecialName]
        public static unsafe w* CreateSatelliteHandle(w* self, Calbelia.Doco.Wrapper.Satellite satellite)
        {
            GCHandle handle = GCHandle.Alloc(satellite);
            IntPtr ptr = (IntPtr) handle;
            *(int*) self = ptr.ToInt32();
            return self;
        }

        public static unsafe void FreeSatelliteHandle(w* self)
        {
            GCHandle handle = (GCHandle) new IntPtr(*(int*) self);
            handle.Free();
            *(int*) self = 0;
        }

        /// <summary>
        /// Memory from AllocateMemory must go back through FreeMemory, so both sides use the same
        /// msvcr90 heap. A failed malloc returns null here rather than throwing.
        /// </summary>
        public static unsafe void* AllocateMemory(uint nBytes)
        {
            return Module.malloc(nBytes);
        }

        public static unsafe void FreeMemory(void* p)
        {
            Module.free(p);
        }

        /// <summary>
        /// Converts the thread's last Win32 error to an HRESULT and throws it. A value that reads
        /// as zero or negative as an int (zero, or anything with the top bit set) passes through
        /// unchanged. A positive code keeps its low 16 bits and is combined with 0x80070000.
        /// Example: error 5 becomes 0x80070005. Error 14 becomes 0x8007000E, the out-of-memory
        /// value, and so ends in MFC's memory exception.
        /// </summary>
        public static void ThrowLastError()
        {
            uint lastError = Module.GetLastError();
            if ((int) lastError <= 0)
            {
                Module.ThrowHResult((int) lastError);
            }
            else
            {
                Module.ThrowHResult((int) (((lastError & 0xffff) | 0x80070000) & 0xffffffff));
            }
        }

        /// <summary>
        /// Picks one of two function pointers and stores it atomically into ppThunk. The first call
        /// sets bit 0 of cl, so GetVersion is queried only once. Its result is cached in cj, which
        /// is true when the top bit of GetVersion's value is set (the bit Windows sets on non-NT
        /// systems); that case selects pfnWin9x. Later calls reuse cj without calling GetVersion.
        /// </summary>
        public static unsafe void InitializeThunk(void** ppThunk, void* pfnWin9x, void* pfnNT)
        {
            if ((cl & 1) == 0)
            {
                cl |= 1;
                cj = (Module.GetVersion() >> 0x1f & 1) != 0;
            }
            void* ptr = cj ? pfnWin9x : pfnNT;
            Module.InterlockedExchange((int*) ppThunk, (int) ptr);
        }

        /// <summary>
        /// Copies the single 64-bit span value in one 8-byte move, which is the whole content of
        /// the span.
        /// </summary>
        [SpecialName]
        public static unsafe CFileTimeSpan* CopyFileTimeSpan(CFileTimeSpan* self, CFileTimeSpan* span)
        {
            *(long*) self = *(long*) span;
            return self;
        }

        [SpecialName]
        public static unsafe CDumpContext* CopyDumpContext(CDumpContext* self, CDumpContext* dcSrc)
        {
            return self;
        }

        /// <summary>
        /// Starts the allocation list empty: the first four bytes are the list head, and zero means
        /// no node.
        /// </summary>
        [SpecialName]
        public static unsafe _ATL_SAFE_ALLOCA_IMPL.z* InitializeSafeAlloca(_ATL_SAFE_ALLOCA_IMPL.z* self)
        {
            *(int*) self = 0;
            return self;
        }

        /// <summary>
        /// Allocates the requested size plus an 8-byte node header and pushes the node on the front
        /// of the list headed by self: the node's first int takes the old head, and self becomes
        /// the new head. The caller gets the address just past the header, the same address
        /// GetNodeData computes. Example: a request for 100 bytes asks malloc for 108 and returns
        /// node+8. On malloc failure, null is returned and the list is unchanged.
        /// </summary>
        public static unsafe void* SafeAllocate(_ATL_SAFE_ALLOCA_IMPL.z* self, uint nRequestedSize)
        {
            _ATL_SAFE_ALLOCA_IMPL.z.CAtlSafeAllocBufferNode* pfirstNode = (_ATL_SAFE_ALLOCA_IMPL.z.CAtlSafeAllocBufferNode*) Module.malloc(nRequestedSize + 8);
            if (pfirstNode == null)
            {
                return null;
            }
            *(int*) pfirstNode = *(int*) self;
            *(int*) self = (int) pfirstNode;
            return (void*) ((byte*) pfirstNode + 8);
        }

        /// <summary>
        /// A zero pointer marks the buffer as not yet allocated.
        /// </summary>
        [SpecialName]
        public static unsafe ATL.ab* InitializeTempBuffer(ATL.ab* self)
        {
            *(int*) self = 0;
            return self;
        }

        /// <summary>
        /// The first four bytes point either to inline storage at offset 4 or to a heap block, and
        /// only a heap block is freed. A pointer still zero from InitializeTempBuffer reaches free,
        /// which ignores null under the C standard.
        /// </summary>
        public static unsafe void ReleaseTempBuffer(ATL.ab* self)
        {
            if (*(int*) self != (int) ((byte*) self + 4))
            {
                Module.FreeTempBuffer(self);
            }
        }

        public static unsafe sbyte* GetTempBuffer(ATL.ab* self)
        {
            return (sbyte*) *(int*) self;
        }

        /// <summary>
        /// Requests up to 0x80 (128) use the inline storage at offset 4. Anything larger goes to
        /// AllocateHeapBuffer, which throws on malloc failure instead of returning null. nElements
        /// reaches malloc unscaled, so it acts as a byte count. Example: 128 stays inline, while
        /// 129 allocates 129 bytes.
        /// </summary>
        public static unsafe sbyte* AllocateTempBuffer(ATL.ab* self, uint nElements)
        {
            if (nElements > 0x80)
            {
                Module.AllocateHeapBuffer(self, nElements);
            }
            else
            {
                *(int*) self = (int) ((byte*) self + 4);
            }
            return (sbyte*) *(int*) self;
        }

        /// <summary>
        /// Frees the conversion buffer unless it points at the inline storage at offset 4. The zero
        /// pointer that ConvertWideToMultiByte stores for null input is passed to free, which
        /// ignores null.
        /// </summary>
        public static unsafe void ReleaseConversionBuffer(ATL.aa* self)
        {
            void* ptr = (void*) *(int*) self;
            if ((int) ptr != (int) ((byte*) self + 4))
            {
                Module.free(ptr);
            }
        }

        /// <summary>
        /// Yields null when ConvertWideToMultiByte was given a null string.
        /// </summary>
        public static unsafe sbyte* GetConversionString(ATL.aa* self)
        {
            return (sbyte*) *(int*) self;
        }

        /// <summary>
        /// Same 128-byte inline-or-heap split as AllocateTempBuffer. ReleaseTempBuffer later tells
        /// the two cases apart by comparing against the inline address.
        /// </summary>
        public static unsafe sbyte* AllocateTempBytes(ATL.ab* self, uint nBytes)
        {
            if (nBytes > 0x80)
            {
                Module.AllocateHeapBuffer(self, nBytes);
            }
            else
            {
                *(int*) self = (int) ((byte*) self + 4);
            }
            return (sbyte*) *(int*) self;
        }

        /// <summary>
        /// Frees without checking. ReleaseTempBuffer calls it only for a heap pointer, so direct
        /// callers must make the same check.
        /// </summary>
        public static unsafe void FreeTempBuffer(ATL.ab* self)
        {
            Module.free((void*) *(int*) self);
        }

        /// <summary>
        /// Null input stores a null result pointer. Otherwise length includes the terminator, so
        /// the conversion also writes a terminating zero, and the output size budgets two bytes per
        /// UTF-16 unit. Example: "abc" gives length 4 and 8 bytes. Sixty-four characters give
        /// length 65 and 130 bytes, which is over 128, so a heap block is allocated, and a failed
        /// allocation throws the out-of-memory HRESULT. A zero return from WideCharToMultiByte
        /// signals failure and becomes an exception through ThrowLastError.
        /// </summary>
        public static unsafe void ConvertWideToMultiByte(ATL.aa* self, ushort* psz, uint nCodePage)
        {
            if (psz == null)
            {
                *(int*) self = 0;
            }
            else
            {
                int length = Module.lstrlenW(psz) + 1;
                int cbMultiByte = length * 2;
                if (cbMultiByte > 0x80)
                {
                    *(int*) self = (int) Module.malloc((uint) cbMultiByte);
                    if (*(int*) self == 0)
                    {
                        Module.ThrowHResult(-2147024882);
                    }
                }
                if (Module.WideCharToMultiByte(nCodePage, 0, psz, length, (sbyte*) *(int*) self, cbMultiByte, null, null) == 0)
                {
                    Module.ThrowLastError();
                }
            }
        }

        public static unsafe IAtlStringMgr* GetStringManager()
        {
            return Module.AfxGetStringManager();
        }

        /// <summary>
        /// Skips the 8-byte header written by SafeAllocate to reach the caller's data.
        /// </summary>
        public static unsafe void* GetNodeData(_ATL_SAFE_ALLOCA_IMPL.z.CAtlSafeAllocBufferNode* self)
        {
            return (void*) ((byte*) self + 8);
        }

        /// <summary>
        /// Heap path for the temp buffers. A malloc failure throws E_OUTOFMEMORY through
        /// ThrowHResult, so callers never receive a null pointer from here.
        /// </summary>
        public static unsafe void AllocateHeapBuffer(ATL.ab* self, uint nBytes)
        {
            sbyte* bufferPtr = (sbyte*) Module.malloc(nBytes);
            if (bufferPtr == null)
            {
                Module.ThrowHResult(-2147024882);
            }
            *(int*) self = (int) bufferPtr;
        }
    }
