using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Calbelia.IO.Audio.Wrapper 
{
    internal partial class Module 
    { 
        /// <summary>
        /// The unchecked cast is needed because 0x8007000E is above int.MaxValue, so the stored
        /// value is negative. ThrowHResult compares against it to choose the memory exception, and
        /// InitConversion, AllocateHeapBuffer and ThrowMemoryException pass it in.
        /// </summary>
        private const int E_OUTOFMEMORY = unchecked((int)0x8007000E);

    	/// Return Type: LONG->int 
    	///p0: LONG* 
    	///p1: LONG->int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  unsafe int InterlockedExchange(int* p0, int p1);
    	
    	
    	/// Return Type: UINT->unsigned int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  uint GetACP();
    	
    	
    	/// Return Type: int 
    	///Locale: LCID->DWORD->unsigned int 
    	///LCType: LCTYPE->unsigned int 
    	///lpLCData: LPSTR->CHAR* 
    	///cchData: int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int GetLocaleInfoA(uint Locale, uint LCType, [System.Runtime.InteropServices.OutAttribute()] sbyte* lpLCData, int cchData);
    	
    	
    	/// Return Type: DWORD->unsigned int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  uint GetThreadLocale();
    	
    	
    	/// Return Type: int 
    	///lpVersionInformation: LPOSVERSIONINFOA->_OSVERSIONINFOA* 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int GetVersionExA([In()] [Out()] _OSVERSIONINFOA* lpVersionInformation);
    	
    	
    	/// Return Type: void 
    	///p0: int 
    	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  void AfxThrowOleException(int p0);
    	
    	
    	/// Return Type: void 
    	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  void AfxThrowMemoryException();
    	
    	
    	/// Return Type: LONG->int 
    	///p0: LONG* 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int InterlockedIncrement(int* p0);
    	
    	
    	/// Return Type: LONG->int 
    	///p0: LONG* 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int InterlockedDecrement(int* p0);

        /// Return Type: int 
        ///p0: const Calbelia::Native::Exception* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int GetHRESULT(Calbelia.Native.Exception* p0);

        /// Return Type: unsigned int 
        ///p0: const Calbelia::Native::MultimediaException* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetErrorCode(Calbelia.Native.MultimediaException* p0);

        ///p0: const Calbelia::Native::Exception* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ATL.a* GetMessage(Calbelia.Native.Exception* p0, ATL.a* p1);

        /// Return Type: void 
        ///p0: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void delete(void* p0);

        /// Return Type: void 
        ///pMem: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void _CxxThrowException(void* pMem);

        /// Return Type: void 
        ///pExceptionObject: void* 
        ///bHandleException: int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void __CxxUnregisterExceptionObject(void* pExceptionObject, int bHandleException);

        /// Return Type: int 
        ///pExceptionObject: void* 
        ///pHandlerObject: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxRegisterExceptionObject(void* pExceptionObject, void* pHandlerObject);

        /// Return Type: int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxQueryExceptionSize();

        /// Return Type: int 
        ///pExceptionObject: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxDetectRethrow(void* pExceptionObject);

        /// Return Type: int 
        ///pExceptionPointers: void* 
        ///pType: void* 
        ///dwFlags: unsigned int 
        ///pBase: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxExceptionFilter(void* pExceptionPointers, void* pType, int dwFlags, void* pBase);

        /// Return Type: HRESULT->LONG->int 
        ///p0: const Calbelia::IO::Audio::Wrapper::CMixerControl* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int SetValueInternal(Calbelia.IO.Audio.Wrapper.CMixerControl* p0);

        /// Return Type: void 
        ///p0: Calbelia::IO::Audio::Wrapper::CMixerControl* 
        ///p1: LONG->int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void SetValue(Calbelia.IO.Audio.Wrapper.CMixerControl* p0, int p1);

        /// Return Type: HRESULT->LONG->int 
        ///p0: const Calbelia::IO::Audio::Wrapper::CMixer* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int GetConnection(Calbelia.IO.Audio.Wrapper.CMixer* p0);

    	
    	/// Return Type: CMixerControl*->Calbelia::IO::Audio::Wrapper::CMixerControl* 
    	///this: CMixerControl*->Calbelia::IO::Audio::Wrapper::CMixerControl* 
    	///hmo: HMIXEROBJ->HMIXEROBJ__* 
    	///nType: int 
    	///nId: int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.IO.Audio.Wrapper.CMixerControl* CMixerControl([In()] [Out()] Calbelia.IO.Audio.Wrapper.CMixerControl* pThis, HMIXEROBJ__* hmo, int nType, int nId);
    	
    	
    	/// Return Type: void* 
    	///nBytes: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe void* @new(uint nBytes);

        /// Return Type: CMixerLine*->Calbelia::IO::Audio::Wrapper::CMixerLine* 
        ///this: CMixerLine*->Calbelia::IO::Audio::Wrapper::CMixerLine* 
        ///hmo: HMIXEROBJ->HMIXEROBJ__* 
        ///id: int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.IO.Audio.Wrapper.CMixerLine* CMixerLine([In()] [Out()] Calbelia.IO.Audio.Wrapper.CMixerLine* pThis, HMIXEROBJ__* hmo, int id);
    	
    	
    	/// Return Type: CMixer*->Calbelia::IO::Audio::Wrapper::CMixer* 
    	///this: CMixer*->Calbelia::IO::Audio::Wrapper::CMixer* 
    	///index: int 
    	///type: int 
    	///hwnd: HWND->HWND__* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.IO.Audio.Wrapper.CMixer* CMixer([In()] [Out()] Calbelia.IO.Audio.Wrapper.CMixer* pThis, int index, int type, HWND__* hwnd);

        /// Return Type: void 
        ///this_: CMixer*->Calbelia::IO::Audio::Wrapper::CMixer* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void CMixerDtor(Calbelia.IO.Audio.Wrapper.CMixer* pThis);

    	
    	/// Return Type: void 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  void NativeRoutine1();


    	/// Return Type: void 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  void NativeRoutine2();
    	
    	
    	/// Return Type: int 
    	///_hDllHandle: HANDLE->HINSTANCE->HINSTANCE__* 
    	///dwReason: DWORD->unsigned int 
    	///_Reserved: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int _DllMainCRTStartup(void* _hDllHandle, uint dwReason, void* _Reserved);
    	
    	
    	/// Return Type: void 
    	///dwMilliseconds: DWORD->unsigned int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  void Sleep(uint dwMilliseconds);

        /// Return Type: DWORD->unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetCurrentThreadId();
    	
    	
    	/// Return Type: void 
    	///this: CMixers*->Calbelia::IO::Audio::Wrapper::CMixers* 
    	///objectType: int 
    	///hwnd: HWND->HWND__* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe  void SubClassWindow ([In( )] [Out( )] Calbelia.IO.Audio.Wrapper.CMixers* pThis,  int objectType,  HWND__* hwnd);
    	
    	
    	/// Return Type: void 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  void NativeRoutine3();
    	
    	
    	/// Return Type: void* 
    	///nBytes: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  void* malloc(uint nBytes);
    	
    	
    	/// Return Type: void 
    	///p: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  void free(void* p);
    	
    	
    	/// Return Type: int 
    	[DllImport("MSVCR90.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern int  _resetstkoflw();
    	
    	
    	/// Return Type: int 
    	///p0: unsigned int 
    	///p1: unsigned int 
    	///p2: char* 
    	///p3: int 
    	///p4: unsigned short* 
    	///p5: int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, ushort* p4, int p5);
    	
    	
    	/// Return Type: int 
    	///p0: unsigned int 
    	///p1: unsigned int 
    	///p2: unsigned short* 
    	///p3: int 
    	///p4: char* 
    	///p5: int 
    	///p6: char* 
    	///p7: int* 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int WideCharToMultiByte(uint p0, uint p1, ushort* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    	
    	
    	/// Return Type: DWORD->unsigned int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  uint GetLastError();
    	
    	
    	/// Return Type: DWORD->unsigned int 
    	[DllImport("KERNEL32.dll")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern  uint GetVersion();
    	
    	
    	/// Return Type: int 
    	///p0: LPCSTR->CHAR* 
    	///p1: LPCSTR->CHAR* 
    	[DllImport("KERNEL32.DLL")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int lstrcmpiA(sbyte* p0, sbyte* p1);
    	
    	
    	/// Return Type: int 
    	///p0: LPCWSTR->WCHAR* 
    	[DllImport("KERNEL32.DLL")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int lstrlenW(ushort* p0);
    	
    	
    	/// Return Type: wchar_t* 
    	///p0: wchar_t* 
    	///p1: const wchar_t* 
    	[DllImport("MSVCR90.DLL")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  ushort* wcscpy(ushort* p0, ushort* p1);
    	
    	
    	/// Return Type: int 
    	///p0: LPCSTR->CHAR* 
    	[DllImport("KERNEL32.DLL")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  int lstrlenA(sbyte* p0);
    	
    	
    	/// Return Type: LPTSTR->CHAR* 
    	///p0: LPTSTR->CHAR* 
    	[DllImport("USER32.DLL")]
    	[SuppressUnmanagedCodeSecurity]
    	public static extern unsafe  sbyte* CharLowerA(sbyte* p0);

        /// Return Type: char* 
        ///p0: char* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* CharUpperA(sbyte* p0);

        /// Return Type: void 
        ///p0: char* 
        ///p1: char* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void _AfxHookWindowCreate(sbyte* p0, sbyte* p1);

        /// Return Type: char* 
        ///start: char* 
        ///strCharSet: char* 
        ///nCount: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* _mbsnset_s(sbyte* start, sbyte* strCharSet, uint nCount);

        /// Return Type: char* 
        ///start: char* 
        ///strCharSet: char* 
        ///nCount: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* _mbsncpy_s(sbyte* start, sbyte* strCharSet, uint nCount);

        /// Return Type: std::_Container_base_aux* 
        ///p0: std::_Container_base_aux* 
        ///p1: const std::_Container_base_aux* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.x* _Container_base_aux(std.x* p0, std.x* p1);

        /// Return Type: std::_Container_base_aux* 
        ///p0: std::_Container_base_aux* 
        ///p1: short 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.Native.ac* _Container_base_auxGt(Calbelia.Native.ac* p0, short p1);

        /// Return Type: ATL::IAtlStringMgr* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

        /// Return Type: char* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* _Myptr(std.b* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.e* swap(std.e* p0, std.e* p1);

        /// Return Type: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint _strlen_s(std.b* p0);

        /// Return Type: char* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* __rt_v1_std(std.b* p0);

        /// Return Type: void 
        ///p1: const char* 
        ///p2: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void assign_ssbb(std.e* p0, sbyte* p1, uint p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.c* operatorEq(std.c* p0, std.c* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.d* operatorAssign(std.d* p0, std.d* p1);

        /// Return Type: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint size(std.e* p0);

        /// Return Type: char* 
        ///atype: unsigned int 
        ///p: const char* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* CompareType(uint atype, sbyte* p);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.Native.z* _Container_base_auxAdd(Calbelia.Native.z* p0, short p1);

        /// <summary>
        /// LRefCountAssign, dtorLRefCount and delete_encapsulationLRefCount are declared together
        /// and take the same LRefCount pointer type.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Calbelia.Native.LRefCount* LRefCountAssign(Calbelia.Native.LRefCount* p0, Calbelia.Native.LRefCount* p1);

        /// Return Type: void* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* delete_encapsulationLRefCount(Calbelia.Native.LRefCount* p0, uint p1);

        /// Return Type: void 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void dtorLRefCount(Calbelia.Native.LRefCount* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ar* ar_ctor(std.ar* p0, std.e* p1);

        /// Return Type: void 
        ///p1: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void reserve(std.b* p0, uint p1);

        /// Return Type: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint capacity(std.b* p0);

        /// Return Type: char* 
        ///p1: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* _pos_ssbb(std.e* p0, uint p1);

        /// Return Type: int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int CompareStringA(uint p0, uint p1, sbyte* p2, int p3, sbyte* p4, int p5);

        /// Return Type: void 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void _Tidy(std.b* p0, bool p1, uint p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* erase(std.b* p0, uint p1, uint p2);

        /// Return Type: void 
        ///p1: unsigned int 
        ///p2: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void replace_ssbb(std.b* p0, uint p1, uint p2);

        /// Return Type: unsigned int 
        ///p0: char* 
        ///p1: char* 
        ///p2: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetEnvironmentVariableA(sbyte* p0, sbyte* p1, uint p2);

        /// Return Type: int 
        ///Locale: LCID->DWORD->unsigned int 
        ///dwInfoType: DWORD->unsigned int 
        ///lpSrcStr: LPCSTR->CHAR* 
        ///cchSrc: int 
        ///lpCharType: LPWORD->WORD* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int GetStringTypeExA(uint Locale, uint dwInfoType, sbyte* lpSrcStr, int cchSrc, ushort* lpCharType);

        /// Return Type: void 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void dispose(std.b* p0);

        /// Return Type: bool 
        ///p1: unsigned int 
        ///p2: bool 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool _Grow(std.b* p0, uint p1, bool p2);

        /// Return Type: void 
        ///p0: std::logic_error* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void dtorlogic_error(std.logic_error* p0);

        /// Return Type: char* 
        ///p0: const std::logic_error* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* what(std.logic_error* p0);

        /// Return Type: const char* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* c_str(std.b* p0);

        /// Return Type: void* 
        ///p0: std::logic_error* 
        ///p1: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* delete_encapsulationlogic_error(std.logic_error* p0, uint p1);

        ///p2: unsigned int 
        ///p3: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* substrbbbb(std.b* p0, std.b* p1, uint p2, uint p3);

        /// <summary>
        /// Overload of assign_ssbb that takes two std.b pointers and returns one; the other
        /// overload takes a std.e pointer, a char pointer and a length.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* assign_ssbb(std.b* p0, std.b* p1);

        /// Return Type: std::logic_error* 
        ///p0: std::logic_error* 
        ///p1: std::logic_error* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.logic_error* logic_errorCopy_ctor(std.logic_error* p0, std.logic_error* p1);

        /// Return Type: std::length_error* 
        ///p0: std::length_error* 
        ///p1: std::length_error* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.length_error* length_errorCopy_ctor(std.length_error* p0, std.length_error* p1);

        /// Return Type: void* 
        ///p0: std::length_error* 
        ///p1: unsigned int 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* delete_encapsulationstd_length_error(std.length_error* p0, uint p1);

        /// Return Type: void 
        ///p0: std::length_error* 
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void _Doraise(std.length_error* p0);

        /// <summary>
        /// Always returns the constant 3; GetACP and GetThreadLocale are not consulted, so the
        /// result never depends on the thread or the system locale.
        /// </summary>
        public static uint GetConversionCodePage()
        {
            return 3u;
        }

        /// <summary>
        /// Both the slot and the new value are cast to int, so the exchange swaps a 32-bit address
        /// through InterlockedExchange and returns the previous slot contents as a pointer.
        /// </summary>
        public static unsafe void* InterlockedExchangePointer(void** pp, void* pNew)
        {
            return (void*)InterlockedExchange((int*)pp, (int)pNew);
        }

        /// <summary>
        /// The string slot holds the address of the character data, and the header sits 16 bytes
        /// before it. For example, a slot holding 0x1010 gives a header at 0x1000. This is the
        /// inverse of GetStringBuffer and AttachStringData.
        /// </summary>
        public static unsafe ATL.CStringData* GetStringData(ATL.g* p)
        {
            return (ATL.CStringData*)(*(int*)p - 16);
        }

        /// <summary>
        /// Reads the int at header offset 12, the same field AddRef increments. Any negative value
        /// counts as locked, so a count of -1 is locked and 0 or more is not.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsLocked(ATL.CStringData* p)
        {
            return *(int*)((byte*)p + 12) < 0;
        }

        /// <summary>
        /// Routes an HRESULT to one of two exception paths. E_OUTOFMEMORY calls
        /// AfxThrowMemoryException, and any other value, including 0 or a success code, goes to
        /// AfxThrowOleException.
        /// </summary>
        public static void ThrowHResult(int hr)
        {
            if (hr == E_OUTOFMEMORY)
            {
                AfxThrowMemoryException();
            }
            // There is no else branch, so if AfxThrowMemoryException ever returns,
            // AfxThrowOleException is called with the same code.
            AfxThrowOleException(hr);
        }

        /// <summary>
        /// Stores the address 16 bytes past the header into the slot. This matches the layout
        /// GetStringData and GetString expect, so these three must keep the same 16-byte offset.
        /// </summary>
        public static unsafe void AttachStringData(ATL.g* p, ATL.CStringData* pData)
        {
            *(int*)p = (int)((byte*)pData + 16);
        }

        /// <summary>
        /// Character data starts right after the 16-byte header; for example, a header at 0x2000
        /// gives a buffer at 0x2010.
        /// </summary>
        public static unsafe void* GetStringBuffer(ATL.CStringData* p)
        {
            return (void*)((byte*)p + 16);
        }

        /// <summary>
        /// Goes through ThrowHResult rather than calling AfxThrowMemoryException directly, so every
        /// out-of-memory failure takes the same branch.
        /// </summary>
        public static void ThrowMemoryException()
        {
            ThrowHResult(E_OUTOFMEMORY);
        }

        /// <summary>
        /// Steps back 16 bytes from the source's character pointer to its header and passes that
        /// header to ed. It then stores the result plus 16 into p, so p holds a character pointer
        /// in the same layout as the source. Returns p for chaining.
        /// </summary>
        public static unsafe ATL.a* CopyString(ATL.a* p, ATL.a* strSrc)
        {
            // The 16-byte offset here must stay in step with GetStringData and AttachStringData,
            // or p would point into the header instead of at the characters.
            ATL.CStringData* data = ed((ATL.CStringData*)(*(int*)strSrc - 16));
            *(int*)p = (int)((byte*)data + 16);
            return p;
        }

        /// <summary>
        /// Same steps as the ATL.a overload for the ATL.g string type: find the header 16 bytes
        /// back, pass it through ed, and store the result plus 16 in p.
        /// </summary>
        public static unsafe ATL.g* CopyString(ATL.g* p, ATL.g* strSrc)
        {
            ATL.CStringData* source = (ATL.CStringData*)(*(int*)strSrc - 16);
            *(int*)p = (int)((byte*)ed(source) + 16);
            return p;
        }

        /// <summary>
        /// Atomically increments the int at header offset 12. This is the field IsLocked tests for
        /// a negative value, so an increment keeps a locked string negative only while the count
        /// stays below zero.
        /// </summary>
        public static unsafe void AddRef(ATL.CStringData* p)
        {
            InterlockedIncrement((int*)((byte*)p + 12));
        }

        /// <summary>
        /// Returns the slot contents as a char pointer with no offset. AttachStringData has already
        /// stored the address past the header, so this points straight at the characters.
        /// </summary>
        public static unsafe sbyte* GetString(ATL.g* p)
        {
            return (sbyte*)(*(int*)p);
        }

        /// <summary>
        /// Control layout as read here: the id is the int at offset 4, the type is the int at
        /// offset 8, and the name is inline characters from offset 36.
        /// </summary>
        public static unsafe int GetControlType(Calbelia.IO.Audio.Wrapper.CMixerControl* p)
        {
            return *(int*)((byte*)p + 8);
        }

        public static unsafe int GetControlId(Calbelia.IO.Audio.Wrapper.CMixerControl* p)
        {
            return *(int*)((byte*)p + 4);
        }

        /// <summary>
        /// Returns a pointer into the control object itself, not a copy, so the name is only valid
        /// while that control's memory lives.
        /// </summary>
        public static unsafe sbyte* GetControlName(Calbelia.IO.Audio.Wrapper.CMixerControl* p)
        {
            return (sbyte*)((byte*)p + 36);
        }

        /// <summary>
        /// Line layout as read here: the id is the int at offset 16, the component type is the int
        /// at offset 28, and the name is inline from offset 60.
        /// </summary>
        public static unsafe int GetComponentType(Calbelia.IO.Audio.Wrapper.CMixerLine* p)
        {
            return *(int*)((byte*)p + 28);
        }

        public static unsafe int GetLineId(Calbelia.IO.Audio.Wrapper.CMixerLine* p)
        {
            return *(int*)((byte*)p + 16);
        }

        /// <summary>
        /// Like GetControlName, this points into the line's own memory and is valid only as long as
        /// the line object lives.
        /// </summary>
        public static unsafe sbyte* GetLineName(Calbelia.IO.Audio.Wrapper.CMixerLine* p)
        {
            return (sbyte*)((byte*)p + 60);
        }

        /// <summary>
        /// Mixer layout as read here: the index is the int at 4 and the state is the int at 8. The
        /// handle is a 32-bit value at 12, the manufacturer and product ids are 16-bit values at 16
        /// and 18, and the name is inline from 24.
        /// </summary>
        public static unsafe int GetMixerIndex(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return *(int*)((byte*)p + 4);
        }

        public static unsafe int GetMixerState(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return *(int*)((byte*)p + 8);
        }

        /// <summary>
        /// Returns a pointer into the mixer object, not a copy of the name.
        /// </summary>
        public static unsafe sbyte* GetMixerName(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return (sbyte*)((byte*)p + 24);
        }

        /// <summary>
        /// Reads an unsigned 16-bit value and widens it to int, so the result is always 0 to 65535
        /// and is never sign-extended.
        /// </summary>
        public static unsafe int GetManufacturerId(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return *(ushort*)((byte*)p + 16);
        }

        public static unsafe int GetProductId(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return *(ushort*)((byte*)p + 18);
        }

        /// <summary>
        /// Tests the same int at offset 8 that GetMixerState reads and SetMixerState writes; true
        /// only when that int is exactly 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsMixerStateClear(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return *(int*)((byte*)p + 8) == 0;
        }

        /// <summary>
        /// The handle is held as a 32-bit int at offset 12 and converted back to a pointer.
        /// </summary>
        public static unsafe HMIXEROBJ__* GetMixerHandle(Calbelia.IO.Audio.Wrapper.CMixer* p)
        {
            return (HMIXEROBJ__*)(*(int*)((byte*)p + 12));
        }

        /// <summary>
        /// Writes the same field that GetMixerState and IsMixerStateClear read, so setting 0 makes
        /// IsMixerStateClear return true.
        /// </summary>
        public static unsafe void SetMixerState(Calbelia.IO.Audio.Wrapper.CMixer* p, int value)
        {
            *(int*)((byte*)p + 8) = value;
        }

        /// <summary>
        /// Allocates a normal GCHandle for the MixerLine and writes its IntPtr value as an int into
        /// the first slot of p. Native memory now keeps the managed object alive until
        /// FreeMixerLineRoot runs. Each call creates a new handle, so writing over a slot that is
        /// still set leaves the old handle unreleased.
        /// </summary>
        public static unsafe j* AllocMixerLineRoot(j* p, Calbelia.IO.Audio.Wrapper.MixerLine t)
        {
            GCHandle handle = GCHandle.Alloc((object)t);
            *(int*)p = GCHandle.ToIntPtr(handle).ToInt32();
            return p;
        }

        /// <summary>
        /// Rebuilds the handle from the stored int, frees it and zeroes the slot. A second call
        /// finds 0, and GCHandle.FromIntPtr throws InvalidOperationException for a zero value, so
        /// each root must be freed exactly once.
        /// </summary>
        public static unsafe void FreeMixerLineRoot(j* p)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)p));
            handle.Free();
            *(int*)p = 0;
        }

        /// <summary>
        /// Same rooting scheme as AllocMixerLineRoot, for a Mixer object; pair each call with one
        /// FreeMixerRoot.
        /// </summary>
        public static unsafe k* AllocMixerRoot(k* p, Calbelia.IO.Audio.Wrapper.Mixer t)
        {
            GCHandle handle = GCHandle.Alloc((object)t);
            *(int*)p = GCHandle.ToIntPtr(handle).ToInt32();
            return p;
        }

        /// <summary>
        /// Frees the Mixer handle and zeroes the slot; as with the other Free*Root helpers, a
        /// zeroed slot makes GCHandle.FromIntPtr throw on any later use.
        /// </summary>
        public static unsafe void FreeMixerRoot(k* p)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)p));
            handle.Free();
            *(int*)p = 0;
        }

        /// <summary>
        /// Roots a Log object in the native slot; GetLog reads it back and FreeLogRoot releases it.
        /// </summary>
        public static unsafe i* AllocLogRoot(i* p, Calbelia.Diagnostics.Log.Log t)
        {
            GCHandle handle = GCHandle.Alloc((object)t);
            *(int*)p = GCHandle.ToIntPtr(handle).ToInt32();
            return p;
        }

        /// <summary>
        /// Does not share the source handle. It allocates a second handle to the same Log, so
        /// source and copy each own a handle and each must be freed with FreeLogRoot on its own.
        /// </summary>
        public static unsafe i* CopyLogRoot(i* p, i* source)
        {
            GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
            GCHandle handle = GCHandle.Alloc(sourceHandle.Target);
            *(int*)p = GCHandle.ToIntPtr(handle).ToInt32();
            return p;
        }

        /// <summary>
        /// Releases only the handle in p; a copy made by CopyLogRoot keeps its own handle and still
        /// keeps the Log alive.
        /// </summary>
        public static unsafe void FreeLogRoot(i* p)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)p));
            handle.Free();
            *(int*)p = 0;
        }

        public static unsafe void SubClass(Calbelia.IO.Audio.Wrapper.CMixers* p, int objectType, int index, HWND__* hwnd)
        {
        }

        /// <summary>
        /// Releases the managed root first and then releases memory only when bit 0 of flags is
        /// set. For example, flags 1 releases both and flags 0 releases only the root. The pointer
        /// passed in is returned in both cases.
        /// </summary>
        public static unsafe void* DeleteNativeMixers(Calbelia.IO.Audio.Wrapper.NativeMixers* p, uint flags)
        {
            DestroyNativeMixers(p);
            // Only the low bit is tested, so flags 2 behaves like 0 and flags 3 behaves like 1.
            if ((flags & 1u) != 0u)
            {
                delete((void*)p);
            }
            // When bit 0 was set, the returned pointer refers to memory already passed to delete
            // and must not be dereferenced.
            return (void*)p;
        }

        /// <summary>
        /// The Mixers root lives at offset 4 of the NativeMixers object, unlike the standalone root
        /// slots that sit at offset 0. The slot is zeroed after freeing, so a second destroy throws
        /// from GCHandle.FromIntPtr.
        /// </summary>
        public static unsafe void DestroyNativeMixers(Calbelia.IO.Audio.Wrapper.NativeMixers* p)
        {
            int* root = (int*)((byte*)p + 4);
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*root));
            handle.Free();
            *root = 0;
        }

        /// <summary>
        /// Roots a Mixers object in the first slot of p; GetMixers reads it back and FreeMixersRoot
        /// or DestroyNativeMixers releases it.
        /// </summary>
        public static unsafe n* AllocMixersRoot(n* p, Calbelia.IO.Audio.Wrapper.Mixers t)
        {
            GCHandle handle = GCHandle.Alloc((object)t);
            *(int*)p = GCHandle.ToIntPtr(handle).ToInt32();
            return p;
        }

        /// <summary>
        /// Frees the handle and zeroes the slot, so GetMixers on this slot afterwards throws
        /// instead of returning a stale object.
        /// </summary>
        public static unsafe void FreeMixersRoot(n* p)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)p));
            handle.Free();
            *(int*)p = 0;
        }

        /// <summary>
        /// Rebuilds the handle from the stored int and casts its target. A zeroed slot throws from
        /// GCHandle.FromIntPtr, and a handle rooting some other type throws InvalidCastException.
        /// </summary>
        public static unsafe Calbelia.IO.Audio.Wrapper.Mixers GetMixers(n* p)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)p));
            return (Calbelia.IO.Audio.Wrapper.Mixers)handle.Target;
        }

        /// <summary>
        /// Same lookup as GetMixers for a Log root. It works on a slot filled by either
        /// AllocLogRoot or CopyLogRoot.
        /// </summary>
        public static unsafe Calbelia.Diagnostics.Log.Log GetLog(i* p)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)p));
            return (Calbelia.Diagnostics.Log.Log)handle.Target;
        }

        /// <summary>
        /// Thin pass-through to malloc; pair it with FreeMemory rather than delete so the same
        /// allocator releases the block.
        /// </summary>
        public static unsafe void* Allocate(uint nBytes)
        {
            return malloc(nBytes);
        }

        public static unsafe void FreeMemory(void* p)
        {
            free(p);
        }

        /// <summary>
        /// Converts the thread's last Win32 error into an HRESULT and throws it through
        /// ThrowHResult. Read it right after the failing call, since later calls can overwrite it.
        /// </summary>
        public static void ThrowLastError()
        {
            uint error = GetLastError();
            uint hr;
            // As a signed int, a value of 0 or one with bit 31 set is passed through unchanged.
            // For example, 0 becomes hr 0 and goes to the OLE exception path.
            if ((int)error <= 0)
            {
                hr = error;
            }
            else
            {
                // Keeps the low 16 bits and adds the Win32 facility and failure bits. For example,
                // error 14 becomes 0x8007000E, which equals E_OUTOFMEMORY, so ThrowHResult takes
                // the memory-exception path. Error 5 becomes 0x80070005.
                hr = error & 0xFFFFu | 0x80070000u;
            }
            ThrowHResult((int)hr);
        }

        /// <summary>
        /// Picks one of two function pointers and stores it atomically into *ppThunk. The version
        /// test runs only once per process: the first call sets bit 0 of ci and caches the result
        /// in cg, and later calls skip GetVersion.
        /// </summary>
        public static unsafe void SelectThunk(void** ppThunk, void* pfnWin9x, void* pfnNT)
        {
            // Bit 0 of ci marks that cg has already been computed; other bits of ci are preserved
            // by the OR.
            if ((ci & 1u) == 0u)
            {
                ci = ci | 1u;
                // Takes bit 31 of GetVersion's result. When it is set, pfnWin9x is chosen; when it
                // is clear, pfnNT is chosen.
                cg = (GetVersion() >> 31 & 1u) != 0u;
            }
            void* thunk;
            if (cg)
            {
                thunk = pfnWin9x;
            }
            else
            {
                thunk = pfnNT;
            }
            // The exchange is atomic, so threads racing here each store a whole pointer. Both
            // compute the same choice once cg is set.
            InterlockedExchange((int*)ppThunk, (int)thunk);
        }

        /// <summary>
        /// Copies the span as a single 8-byte value; p and span may be the same object without
        /// harm.
        /// </summary>
        public static unsafe ATL.CFileTimeSpan* CopyFileTimeSpan(ATL.CFileTimeSpan* p, ATL.CFileTimeSpan* span)
        {
            *(long*)p = *(long*)span;
            return p;
        }

        public static unsafe CDumpContext* CopyDumpContext(CDumpContext* p, CDumpContext* dcSrc)
        {
            return p;
        }

        /// <summary>
        /// A zero head marks an empty list for SafeAllocate, which links new nodes in front of
        /// whatever the head holds.
        /// </summary>
        public static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.u* InitSafeAlloc(ATL._ATL_SAFE_ALLOCA_IMPL.u* p)
        {
            *(int*)p = 0;
            return p;
        }

        /// <summary>
        /// Allocates 8 extra bytes for a node header and pushes the node onto the list headed at
        /// *p. Each node's first int points to the previous head, and the caller gets the address
        /// just past the header. For example, a request of 100 mallocs 108 bytes and returns
        /// node+8.
        /// </summary>
        public static unsafe void* SafeAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.u* p, uint nRequestedSize)
        {
            ATL._ATL_SAFE_ALLOCA_IMPL.u.CAtlSafeAllocBufferNode* node = (ATL._ATL_SAFE_ALLOCA_IMPL.u.CAtlSafeAllocBufferNode*)malloc(nRequestedSize + 8u);
            // On malloc failure, the list head is left untouched and null is returned instead of
            // throwing, unlike AllocateHeapBuffer.
            if (node == null)
            {
                return null;
            }
            *(int*)node = *(int*)p;
            *(int*)p = (int)node;
            // Uses the same 8-byte offset as GetNodeData, so GetNodeData on this node returns this
            // pointer.
            return (void*)((byte*)node + 8);
        }

        /// <summary>
        /// Zeroes the buffer pointer in the first slot; the inline storage starts at offset 4.
        /// </summary>
        public static unsafe ATL.w* InitTempBuffer(ATL.w* p)
        {
            *(int*)p = 0;
            return p;
        }

        /// <summary>
        /// Frees only when the slot does not point at the inline area at p+4, which is where
        /// AllocateTempBuffer and AllocateTempBufferBytes place requests of 128 or less. Heap
        /// buffers from larger requests go to FreeTempBuffer.
        /// </summary>
        public static unsafe void DestroyTempBuffer(ATL.w* p)
        {
            if (*(int*)p != (int)((byte*)p + 4))
            {
                FreeTempBuffer(p);
            }
        }

        /// <summary>
        /// Returns whatever the slot holds: the inline area, a heap block or 0 after
        /// InitTempBuffer.
        /// </summary>
        public static unsafe sbyte* GetTempBuffer(ATL.w* p)
        {
            return (sbyte*)(*(int*)p);
        }

        /// <summary>
        /// Chooses inline or heap storage by size. For example, 100 uses the inline area at p+4 and
        /// 200 mallocs 200 bytes. The count is passed on as a byte count.
        /// </summary>
        public static unsafe sbyte* AllocateTempBuffer(ATL.w* p, uint nElements)
        {
            // Exactly 128 still uses the inline area; only 129 and above allocate.
            if (nElements > 128u)
            {
                AllocateHeapBuffer(p, nElements);
            }
            else
            {
                *(int*)p = (int)((byte*)p + 4);
            }
            return (sbyte*)(*(int*)p);
        }

        /// <summary>
        /// Frees the converted buffer unless it is the inline area at p+4. A slot left at 0 by
        /// InitConversion for a null string goes to free as null, which the C runtime's free
        /// ignores.
        /// </summary>
        public static unsafe void DestroyConversionBuffer(ATL.v* p)
        {
            sbyte* buffer = (sbyte*)(*(int*)p);
            if (buffer != (sbyte*)((byte*)p + 4))
            {
                free(buffer);
            }
        }

        /// <summary>
        /// Returns the slot as filled by InitConversion: 0 for a null input, otherwise the buffer
        /// that received the converted text.
        /// </summary>
        public static unsafe sbyte* GetConversionBuffer(ATL.v* p)
        {
            return (sbyte*)(*(int*)p);
        }

        /// <summary>
        /// Same 128-byte threshold and inline area as AllocateTempBuffer, so DestroyTempBuffer
        /// releases buffers from either one the same way.
        /// </summary>
        public static unsafe sbyte* AllocateTempBufferBytes(ATL.w* p, uint nBytes)
        {
            if (nBytes > 128u)
            {
                AllocateHeapBuffer(p, nBytes);
            }
            else
            {
                *(int*)p = (int)((byte*)p + 4);
            }
            return (sbyte*)(*(int*)p);
        }

        /// <summary>
        /// Frees unconditionally, so only call it when the slot holds a heap block;
        /// DestroyTempBuffer does that check first.
        /// </summary>
        public static unsafe void FreeTempBuffer(ATL.w* p)
        {
            free((void*)(*(int*)p));
        }

        /// <summary>
        /// Converts a NUL-terminated wide string to multibyte text in nCodePage. A null input
        /// leaves the slot 0. Otherwise the slot ends up holding the output buffer, and a failed
        /// conversion throws through ThrowLastError.
        /// </summary>
        public static unsafe void InitConversion(ATL.v* p, ushort* psz, uint nCodePage)
        {
            if (psz == null)
            {
                *(int*)p = 0;
            }
            else
            {
                // Adds one for the terminator, so converting length characters also writes the
                // terminating NUL. For example, an empty string gives length 1.
                int length = lstrlenW(psz) + 1;
                // The output size is twice the character count: 10 characters give length 11 and
                // 22 bytes, and 70 characters give length 71 and 142 bytes.
                int bytes = length << 1;
                // Above 128 bytes the output goes to a heap buffer, so the 70-character case
                // allocates 142 bytes.
                if (bytes > 128)
                {
                    sbyte* buffer = (sbyte*)malloc((uint)bytes);
                    *(int*)p = (int)buffer;
                    // The null pointer is stored in the slot before the throw, so
                    // DestroyConversionBuffer would pass null to free rather than a stale address.
                    if (buffer == null)
                    {
                        ThrowHResult(E_OUTOFMEMORY);
                    }
                }
                // Passes the byte size as the output capacity and both default-character arguments
                // as null. A result of 0 means the conversion failed, and the last error is turned
                // into an HRESULT.
                if (WideCharToMultiByte(nCodePage, 0u, psz, length, (sbyte*)(*(int*)p), bytes, null, null) == 0)
                {
                    ThrowLastError();
                }
            }
        }

        /// <summary>
        /// Thin wrapper that returns the MFC string manager unchanged; it adds no caching or null
        /// check.
        /// </summary>
        public static unsafe ATL.IAtlStringMgr* GetStringManager()
        {
            return AfxGetStringManager();
        }

        /// <summary>
        /// Skips the 8-byte node header that SafeAllocate writes, giving the same address
        /// SafeAllocate returned for this node.
        /// </summary>
        public static unsafe void* GetNodeData(ATL._ATL_SAFE_ALLOCA_IMPL.u.CAtlSafeAllocBufferNode* p)
        {
            return (void*)((byte*)p + 8);
        }

        /// <summary>
        /// Throws E_OUTOFMEMORY through ThrowHResult when malloc returns null, so the slot is only
        /// written on success and callers never see a null buffer from this path.
        /// </summary>
        public static unsafe void AllocateHeapBuffer(ATL.w* p, uint nBytes)
        {
            sbyte* buffer = (sbyte*)malloc(nBytes);
            if (buffer == null)
            {
                ThrowHResult(E_OUTOFMEMORY);
            }
            *(int*)p = (int)buffer;
        }
    }
}
