/*
 * Wraps a native toolhelp snapshot of processes, modules, threads or heaps and walks it with
 * First/Next pairs that turn each native record into a managed object. The constructor takes the
 * snapshot for the given flags and process id, and stamps each record buffer with its marshaled
 * size, which the native walkers need before the first call. Each First/Next call fills the same
 * reused buffer, and the returned objects are built from copies of it. A walk ends when a call
 * returns null, which happens only at the end-of-list error; any other failure is thrown. Dispose
 * closes the snapshot handle once.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

namespace Calbelia.Diagnostics
{
	// =========================================================================
	public class Toolhelp32Snapshot : IDisposable{   
		// ---------------------------------------------------------------------
		public struct HEAPLIST32
		{
			/// <summary>
			/// Marshaled size of the record; set by the constructor before any heap walk.
			/// </summary>
			public int dwSize;
			public int th32ProcessID; 
			public int th32HeapID;    
			public int dwFlags;
		}// struct HEAPLIST32 ------------------------------------------------------

		// ---------------------------------------------------------------------
		public struct MODULEENTRY32
		{
			/// <summary>
			/// Set to the marshaled size, which depends on pointer width because of BaseAddr and
			/// hModule.
			/// </summary>
			public int dwSize;
			public int th32ModuleID;	
			public int th32ProcessID;	
			public int GlblcntUsage;
			public int ProccntUsage;	
			/// <summary>
			/// The address is pointer-sized and the size is 32-bit, as in the native structure.
			/// </summary>
			public IntPtr BaseAddr;
			public int BaseSize;
			public IntPtr hModule;
			/// <summary>
			/// Fixed inline buffer of 256 characters marshaled as a string; a longer name is cut to
			/// fit.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string Module;
			/// <summary>
			/// Fixed inline buffer of 260 characters for the full module path.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=260)]
			public string ExePath;
		}// struct MODULEENTRY32 ---------------------------------------------------

		// ---------------------------------------------------------------------
		public struct PROCESSENTRY32
		{
			public int dwSize;
			public int cntUsage;		
			public int th32ProcessID;		
			/// <summary>
			/// Pointer-sized, so this record's marshaled size differs between 32-bit and 64-bit
			/// processes.
			/// </summary>
			public IntPtr th32DefaultHeapID;	
			public int th32ModuleID;	
			public int cntThreads;		
			public int th32ParentProcessID;
			public int pcPriClassBase;	
			public int dwFlags;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=260)]
			public string szExeFile;//[MAX_PATH];
		}// struct PROCESSENTRY32 --------------------------------------------------

		// ---------------------------------------------------------------------
		public enum SnapShotFlag : uint{
			/// <summary>
			/// Combined with other flags to make the snapshot handle inheritable.
			/// </summary>
			TH32CS_INHERIT		=	0x80000000,
			TH32CS_SNAPHEAPLIST  =	0x00000001,
			TH32CS_SNAPMODULE     = 0x00000008,
			TH32CS_SNAPPROCESS    = 0x00000002,
			TH32CS_SNAPTHREAD     = 0x00000004,
			/// <summary>
			/// Combines the four snapshot kinds; TH32CS_INHERIT is not included.
			/// </summary>
			TH32CS_SNAPALL =     TH32CS_SNAPHEAPLIST | TH32CS_SNAPMODULE | TH32CS_SNAPPROCESS | TH32CS_SNAPTHREAD
		}// enum SnapShotFlag ------------------------------------------------------

		// ---------------------------------------------------------------------
		public struct THREADENTRY32
		{
			public int dwSize;
			public int cntUsage;
			public int th32ThreadID;
			public int th32OwnerProcessID;

			public int tpBasePri	;	
			public int tpDeltaPri	;
			public int dwFlags;
		}// struct THREADENTRY32 ---------------------------------------------------

		// ---------------------------------------------------------------------
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern IntPtr CreateToolhelp32Snapshot(Toolhelp32Snapshot.SnapShotFlag dwFlags,
			uint th32ProcessID);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Process32First(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.PROCESSENTRY32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Process32Next(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.PROCESSENTRY32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Thread32First(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.THREADENTRY32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Thread32Next(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.THREADENTRY32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Module32First(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.MODULEENTRY32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Module32Next(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.MODULEENTRY32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Heap32ListFirst(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.HEAPLIST32  lppe);

		// =====
		[DllImport("kernel32.dll", SetLastError=true)]
		static public extern bool Heap32ListNext(IntPtr hSnapshot, 
			ref Toolhelp32Snapshot.HEAPLIST32  lppe);
		// ---------------------------------------------------------------------
		private IntPtr m_handle;
		/// <summary>
		/// 0 until the first Dispose sets it to 1.
		/// </summary>
		private int m_disposed;
		/// <summary>
		/// Reused record buffers: each First/Next call overwrites one of them, and results are
		/// built from copies of it.
		/// </summary>
		private PROCESSENTRY32 m_pe;
		private THREADENTRY32 m_te;
		private MODULEENTRY32 m_me;
		private HEAPLIST32 m_he;  
		/// <summary>
		/// ProcessSnapshot passes 0 with the process flag, and ProcessModuleSnapshot passes the
		/// target id with the module flag; the id is cast to uint unchanged.
		/// </summary>
		public Toolhelp32Snapshot(SnapShotFlag flags, int processId){   
			// Create a new process snapshot.
			m_handle = CreateToolhelp32Snapshot(flags, (uint)processId);

			// A zero handle is the only result treated as failure here.
			if (IntPtr.Zero == m_handle){
				throw new Exception("Invalide Handle");
			}

			// allocate enough space for the process structures
			m_pe = new PROCESSENTRY32();
			// The native walkers need dwSize set to the marshaled size; each buffer is sized once,
			// because later calls reuse it.
			m_pe.dwSize = Marshal.SizeOf(m_pe);

			// allocate enough space for the thread structures
			m_te = new THREADENTRY32();
			m_te.dwSize = Marshal.SizeOf(m_te);

			// allocate enough space for the module structures
			m_me = new MODULEENTRY32();
			m_me.dwSize = Marshal.SizeOf(m_me);

			// allocate enough space for the heap structures
			m_he = new HEAPLIST32();
			m_he.dwSize = Marshal.SizeOf(m_he);  
		}


		// ---------------------------------------------------------------------
		public void Dispose(){
			// Only the first call closes the handle, even when callers run concurrently.
			if (Interlocked.CompareExchange(ref m_disposed, 1, 0) == 1)
				return;

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// =====
		protected void Dispose(bool disposing){
			// Closes the snapshot handle through Calbelia.OS.Kernel32.CloseHandle; the field is
			// then zeroed.
			if (m_handle != IntPtr.Zero)
				// Close the snapshot handle.
				Calbelia.OS.Kernel32.CloseHandle(m_handle);

			m_handle = System.IntPtr.Zero;
		}

		// ---------------------------------------------------------------------
		public Process ProcessFirst(){
			// Get the first process
			bool res = Process32First(m_handle, ref m_pe);

			// If available, return the process.
			if (res){
				// Process copies the id and executable name out of the record, so the next call
				// may overwrite m_pe.
				return new Process(m_pe);
			}
			else{
				// ThrowExceptionOnError returns only when the end-of-list error is set and throws
				// otherwise, so null means the walk is complete.
				ThrowExceptionOnError();
				return null;
			}
		}

		// =====
		public Process ProcessNext(){
			// Get the next process
			bool res = 
				Process32Next(m_handle, ref m_pe);

			// If available, return the process.
			if (res){
				// Works like ProcessFirst, continuing from the position the previous call left in
				// the snapshot.
				return new Process(m_pe);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}

		// ---------------------------------------------------------------------
		public ProcessThread ThreadFirst(){
			// Get the first Thread
			bool res = 
				Thread32First(m_handle, ref m_te);

			// If available, return the Thread.
			if (res){
				// The struct is passed by value, so ProcessThread gets its own copy of the record.
				return new ProcessThread(m_te);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}

		// =====
		public ProcessThread ThreadNext(){
			// Get the next Thread
			bool res = 
				Thread32Next(m_handle, ref m_te);

			// If available, return the Thread.
			if (res){
				return new ProcessThread(m_te);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}

		// ---------------------------------------------------------------------
		public ProcessModule ModuleFirst(Process p){
			// Get the first Module
			bool res = 
				Module32First(m_handle, ref m_me);

			// If available, return the Module.
			if (res){
				// The owning Process is passed through so that each module records which process
				// it came from.
				return new ProcessModule(m_me, p);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}

		// =====
		public ProcessModule ModuleNext(Process p){
			// Get the next Module
			bool res = 
				Module32Next(m_handle, ref m_me);

			// If available, return the Module.
			if (res){
				return new ProcessModule(m_me, p);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}

		// ---------------------------------------------------------------------
		public ProcessHeap HeapFirst(){
			// Get the first Heap
			bool res = 
				Heap32ListFirst(m_handle, ref m_he);

			// If available, return the Heap.
			if (res){
				// ProcessHeap keeps its own copy of the record.
				return new ProcessHeap(m_he);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}

		// =====
		public ProcessHeap HeapNext(){
			// Get the next Heap
			bool res = 
				Heap32ListNext(m_handle, ref m_he);

			// If available, return the Heap.
			if (res){
				return new ProcessHeap(m_he);
			}
			else{
				ThrowExceptionOnError();
				return null;
			}
		}
		// ---------------------------------------------------------------------
		private void ThrowExceptionOnError(){
			// get the current winerror code as an HRESULT (Mono has no GetHRForLastWin32Error)
			int hr = unchecked((int)0x80070000) | Marshal.GetLastWin32Error();
			// ERROR_NO_MORE_FILES is the code the walkers leave after the last entry; it is
			// wrapped in the same way so the two values compare directly.
			const int ERROR_NO_MORE_FILES = unchecked((int)(0x80070000 | Win32.Constants.ERROR_NO_MORE_FILES));
			
			// Any other code is thrown as its mapped exception, e.g. last error 5 gives
			// 0x80070005, which ThrowExceptionForHR raises as UnauthorizedAccessException.
			if (hr != ERROR_NO_MORE_FILES){
				Marshal.ThrowExceptionForHR(hr);
			}
		}

	}// class Toolhelp32Snapshot -----------------------------------------------
	// =========================================================================
}
