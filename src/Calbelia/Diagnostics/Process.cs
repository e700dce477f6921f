/*
 * Represents an operating-system process by its id and builds its details on demand. The
 * executable name comes from a toolhelp process entry or from the first entry of a module snapshot
 * that is cached. A native handle with full access is opened on first use and closed by Dispose.
 * Waits combine that handle with a per-instance cancel event, so CancelWait on another thread can
 * end WaitExit or WaitInMessageLoop early. Subscribing to Exited registers a one-shot thread-pool
 * wait on the handle, whose callback stops the watch and raises the event at most once, through
 * SynchronizingObject when one is set.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;
using Microsoft.Win32.SafeHandles;
using Calbelia.IO;
using Calbelia.Threading;
using Calbelia.Win32;

namespace Calbelia.Diagnostics
{
	// ===========================================================================
	public class Process : IDisposable
	{

		// ---------------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential)]
			public class ProcessInformation
		{
			/// <summary>
			/// Mirrors the native process-information record: the process and thread handles come
			/// first, then their ids, in the order sequential marshaling needs.
			/// </summary>
			public IntPtr hProcess;
			public IntPtr hThread;
			public int  dwProcessId;
			public int dwThreadId;
			public ProcessInformation()
			{
				this.hProcess = IntPtr.Zero;
				this.hThread = IntPtr.Zero;
				this.dwProcessId = 0;
				this.dwThreadId = 0;
			}
		}// class ProcessInformation  ----------------------------------------------

        // ---------------------------------------------------------------------
        public enum ProcessAccess : uint
        {
            /// <summary>
            /// Required to create a process.
            /// </summary>
            PROCESS_CREATE_PROCESS = 0x0080,
            /// <summary>
            /// Required to create a thread.
            /// </summary>
            PROCESS_CREATE_THREAD = 0x0002,
            /// <summary>
            /// Required to duplicate a handle using DuplicateHandle.
            /// </summary>
            PROCESS_DUP_HANDLE = 0x0040,
            /// <summary>
            /// A temporary value required due to operations
            /// TerminateProcess depended on. Might be depercated in the future.
            /// </summary>
            PROCESS_QUERY_INFORMATION = 0x0400,
            /// <summary>
            /// Required to set memory limits using SetProcessWorkingSetSize.
            /// </summary>
            PROCESS_SET_QUOTA = 0x0100,
            /// <summary>
            /// Required to set certain information about a process (like priority).
            /// </summary>
            PROCESS_SET_INFORMATION = 0x0200,
            /// <summary>
            /// Required to terminate a process using TerminateProcess.
            /// </summary>
            PROCESS_TERMINATE = 0x0001,
            /// <summary>
            /// Required to write to memory in a process using WriteProcessMemory.
            /// </summary>
            PROCESS_VM_OPERATION = 0x0008,
            /// <summary>
            /// Required to read memory in a process using ReadProcessMemory.
            /// </summary>
            PROCESS_VM_READ = 0x0010,
            /// <summary>
            /// Required to write to memory in a process using WriteProcessMemory.
            /// </summary>
            PROCESS_VM_WRITE = 0x0020,
            /// <summary>
            /// Required to wait for the process to terminate using
            /// the wait functions. Only windows NT.
            /// </summary>
            SYNCHRONIZE = 0x00100000,
            /// <summary>
            /// All attainable such flags
            /// </summary>
            PROCESS_ALL_ACCESS =	0x1F0FFF //(STANDARD_RIGHTS_REQUIRED | SYNCHRONIZE | 0xFFF)
            }

		// ---------------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential)]
			public class ProcessStartupInfo
		{
			public int cb;
			public string lpReserved;
			public string lpDesktop;
			public string lpTitle;
			public int dwX;
			public int dwY;
			public int dwXSize;
			public int dwYSize;
			public int dwXCountChars;
			public int dwYCountChars;
			public int dwFillAttribute;
			public int dwFlags;
			public short wShowWindow;
			public short cbReserved2;
			public IntPtr lpReserved2;
			public IntPtr hStdInput;
			public IntPtr hStdOutput;
			public IntPtr hStdError;
			public ProcessStartupInfo()
			{
				// cb must hold the marshaled size of the whole record, because native APIs taking
				// it read the size to check the layout; every other field starts empty.
				cb = Marshal.SizeOf(typeof(ProcessStartupInfo));
				lpReserved = null;
				lpDesktop = null;
				lpTitle = null;
				dwX = 0;
				dwY = 0;
				dwXSize = 0;
				dwYSize = 0;
				dwXCountChars = 0;
				dwYCountChars = 0;
				dwFillAttribute = 0;
				dwFlags = 0;
				wShowWindow = 0;
				cbReserved2 = 0;
				lpReserved2 = IntPtr.Zero;
				hStdInput = IntPtr.Zero;
				hStdOutput = IntPtr.Zero;
				hStdError = IntPtr.Zero;
			}
		}// class ProcessStartupInfo -----------------------------------------------

		// ---------------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential)]
			public class SecurityAttributes
		{
			public int nLength;
			public IntPtr lpSecurityDescriptor;

			/// <summary>
			/// Marshaled as a 4-byte Win32 BOOL, the default for bool fields, which matches the
			/// native record.
			/// </summary>
			public bool bInheritHandle;
			public SecurityAttributes()
			{
				// nLength is set to the marshaled size, as the native record expects; the other
				// fields keep their defaults.
				nLength = Marshal.SizeOf(typeof(SecurityAttributes));
			}
		}// class SecurityAttributes -----------------------------------------------

		// ---------------------------------------------------------------------
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		static extern int GetWindowText(HandleRef hWnd, System.Text.StringBuilder lpString, int nMaxCount);
		/// <summary>
		/// Returns the title length in characters without the terminator; MainWindowTitle sizes its
		/// buffer from it.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		static extern int GetWindowTextLength(HandleRef hWnd);
		/// <summary>
		/// Used by GetCurrentProcess to build a Process for the calling process from its id alone.
		/// </summary>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		public static extern int GetCurrentProcessId();

        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, SetLastError=true)]		
        static extern bool DuplicateHandle(
            HandleRef hSourceProcessHandle, 
            HandleRef hSourceHandle, 
            HandleRef hTargetProcess, 
            out IntPtr lpTargetHandle, 
            int dwDesiredAccess, 
            bool bInheritHandle, 
            int dwOptions);

		// ---------------------------------------------------------------------
		[DllImport("Kernel32.dll", SetLastError=true)]
		static extern bool TerminateProcess(IntPtr hProcess, uint exitCode);

        /// <summary>
        /// The main module most recently returned by MainModule; it is reassigned from the module
        /// array on every read.
        /// </summary>
        private ProcessModule m_mainModule;
        private ProcessModule[] m_modules;
        /// <summary>
        /// Module snapshot taken once per instance by CreateModules; later reads reuse it, so
        /// modules loaded afterwards are not seen.
        /// </summary>
        private ProcessModuleSnapshot m_pms;

        /// <summary>
        /// Native process handle, opened lazily by Handle and closed by Close; zero means not
        /// opened.
        /// </summary>
        private IntPtr m_handle = IntPtr.Zero;
		/// <summary>
		/// Set from 0 to 1 by the first Dispose call; later calls see 1 and return at once.
		/// </summary>
		private int m_disposed;

		// ---------------------------------------------------------------------
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError = true)]		
		static extern int WaitForInputIdle(IntPtr handle, int milliseconds);

		// =====
		[DllImport("Kernel32.dll", SetLastError = true)]
		static extern IntPtr OpenProcess(Process.ProcessAccess dwDesiredAccess, bool bInheritHandle, int dwProcessId);

		// =====
		public Process(Toolhelp32Snapshot.PROCESSENTRY32 pe)
		{
			// Only the id and executable name are taken from the toolhelp entry; no handle is
			// opened until Handle is read.
			m_processId = pe.th32ProcessID;
			m_exeFile = pe.szExeFile;
		}

		// =====
		public Process(int id, string fileName)
		{
			m_processId = id;
			m_exeFile = fileName;
		}

		// =====
		public Process(int id){
			// With only an id, FileName is resolved later from the module snapshot.
			m_processId = id;
		}

		// ---------------------------------------------------------------------
		public void Dispose(){
			if (Interlocked.CompareExchange(ref m_disposed, 1, 0) == 1)
				return;

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// =====
		protected void Dispose(bool disposing){
			// The flag is ignored; the handle and the exit watch are closed in both cases.
			Close();
		}

		// ---------------------------------------------------------------------
		public override string ToString(){
			// Reading FileName may take a module snapshot, so ToString can throw wherever FileName
			// does.
			return FileName;
		}
		
		// ---------------------------------------------------------------------
		public int Id
		{
			get{
				return m_processId;
			}
		}

		// ---------------------------------------------------------------------
		public string FileName{
			get{
				// This runs only when no name came from a constructor. The main module's path is
				// reduced to its file name, e.g. a path ending in app.exe gives app.exe.
				if (m_exeFile == null){
					m_exeFile = new FileInfo(this.MainModule.ExePath).Name;
				}
				return m_exeFile;
			}
		}

		// ---------------------------------------------------------------------
		public bool HasExited	{
			get{
				bool exited;

				try{
					// A zero timeout only polls: a normal return means the handle was signaled,
					// and a timeout means the process is still running. Cancel or Win32 exceptions
					// are not caught and reach the caller, and the call also resets the cancel
					// event.
					WaitExit(0);
					exited = true;
				}
				catch (TimeoutException)				{
					exited = false;
				}

				return exited;
			}
		}

		#region SynchronizingObject -------------------------------------------------
		// =====
		private ISynchronizeInvoke m_synchronizingObject;

		// =====
		public ISynchronizeInvoke SynchronizingObject{
			// OnExited uses this to marshal Exited onto the object's thread when InvokeRequired;
			// when it is null, handlers run on the thread-pool thread.
			get{
				return m_synchronizingObject;
			}
			set{
				m_synchronizingObject = value;
			}
		}

		#endregion SynchronizinObject ----------------------------------------------



		// ---------------------------------------------------------------------
		public ProcessModule MainModule{
			get{
				CreateModules();
				// Element 0 of the module list is taken as the main module; an empty list throws
				// IndexOutOfRangeException here.
				return m_mainModule = m_modules[0];
			}
		}

		// =====
		public ProcessModule[] Modules{
			get{
				// A new array is built from the cached snapshot on each read.
				CreateModules();
				return m_modules;
			}
		}

		// =====
		public IntPtr Handle{

			get{
				if (m_handle == IntPtr.Zero){
					// Opened on first read with every access right. If OpenProcess fails it
					// returns zero, which counts as not opened, so each read retries and callers
					// such as WaitExit receive a zero handle.
					m_handle = OpenProcess((Process.ProcessAccess.PROCESS_ALL_ACCESS),
						false,
						Id);
				}
				return m_handle;
				
			}
		}


		// ---------------------------------------------------------------------
		public NativeWindowHandle MainWindowHandle{
			get{
				// Once a window is found it is kept for the object's lifetime; when none is found,
				// the lookup runs again on the next read.
				if (m_mainWindowHandle != NativeWindowHandle.NullWindow)
					return m_mainWindowHandle;
                
				NativeWindowHandle[] hwnds = GetProcessMainWindows();
                
				// The first window reported for the process is treated as the main one.
				if (hwnds.Length > 0)
					m_mainWindowHandle = hwnds[0];
                else
					m_mainWindowHandle = NativeWindowHandle.NullWindow;

                return m_mainWindowHandle;
			}
		}
	
		// ---------------------------------------------------------------------
		/// <summary>
		/// 	Gets the caption of the main window of a process.	
		/// </summary>
		public string MainWindowTitle{
			get{
				// Computed once. An empty string is cached when there is no main window, and later
				// title changes are not seen.
				if (m_mainWindowTitle == null){
					IntPtr hwnd = MainWindowHandle.Handle;

					if (hwnd == IntPtr.Zero){
						m_mainWindowTitle = "";
					}
					else{
						int length;
						StringBuilder sb;

						// The character count is doubled for the capacity, e.g. a 12-character
						// title gives 24, and the capacity is passed as the maximum count so the
						// text and its terminator fit.
						length = GetWindowTextLength(new HandleRef(this, hwnd)) * 2;
						sb = new StringBuilder(length);
						GetWindowText(new HandleRef(this, hwnd), sb, sb.Capacity);
						m_mainWindowTitle = sb.ToString();
					}
				}
				return m_mainWindowTitle;
			}
		}
		// =====
		public static Process Start(ProcessStartInfo  startInfo){
			
			// Launching is delegated to System.Diagnostics.Process; only its id is carried into
			// the returned object.
			System.Diagnostics.Process p = new System.Diagnostics.Process();
			
			p.StartInfo = startInfo;
			p.Start();

			// The name is the file part of startInfo.FileName, e.g. tools\app.exe gives app.exe;
			// no handle is opened yet.
			return new Process(p.Id, new FileInfo(startInfo.FileName).Name);		
		}

		// =====
		public static Process Start(string fileName){
			return Start(new ProcessStartInfo(fileName));
		}

		// =====
		public static Process Start(string fileName, string  arguments){
			return Start(new ProcessStartInfo(fileName, arguments));
		}

        // ---------------------------------------------------------------------
        public static Process[] GetProcessesByPath(string path)
        {
            // One toolhelp snapshot covers all processes, and each name comes from its entry, so
            // no module snapshot is taken per process.
            Calbelia.Diagnostics.Process[] processes 
                = GetProcesses();
            ArrayList result = new ArrayList();

            string drive = null;
            string dir = null;
            string file = null;

            // Only the file part of the path is used; drive and directory are split off and
            // ignored, so a same-named executable from any folder matches.
            PathServices.Split(path, ref drive, ref dir, ref file);

            foreach (Calbelia.Diagnostics.Process process in processes)
            {
                // The comparison itself is left to PathServices.HasSameFileNames.
                if (PathServices.HasSameFileNames(file, process.FileName)){
                    result.Add(process);
                }
            }
            return (Process[])result.ToArray(typeof(Process));
        }

		// =====
		public static Process[] GetProcesses()	{   
			// Builds a typed array from a fresh ProcessSnapshot, in the order the toolhelp walk
			// returned the entries.
			return (Process[])(new ProcessSnapshot()).ToArray(typeof(Process));
		}

		// =====
		public static Process GetCurrentProcess()	{   
			// Only the id is known, so this object's FileName comes from its module snapshot.
			return new Process(GetCurrentProcessId());
		}

		// =====
		public void CloseMainWindow(){

			// With no top-level windows the loop does nothing and nothing is posted.
			NativeWindowHandle[] hwnds = this.GetProcessMainWindows();
			foreach (NativeWindowHandle hwnd in hwnds){
				try{
					// Every top-level window of the process gets WM_CLOSE, so the application
					// gets a chance to ask the user.
					hwnd.PostMessage(Calbelia.Win32.Constants.WindowMessage.WM_CLOSE);			
				}
				catch (COMException){
					// A failed post is reported as ProcessNotAvailableException; the COMException
					// is not kept as the inner exception.
					throw new ProcessNotAvailableException();
				}
			}
		}


		// =====
		public void Terminate(){
			// Uses the lazily opened handle and gives the process exit code 0. A zero handle from
			// a failed OpenProcess makes the call fail, and the method throws.
			if (!TerminateProcess(this.Handle, 0))
				throw new Exception("Cannot terminate Process");
		}

		// ---------------------------------------------------------------------
		public void WaitExit(int timeout)
		{
			// Order matters: index 0 is the process handle and index 1 the cancel event, matching
			// the WAIT_OBJECT_0 and WAIT_OBJECT_0 + 1 checks below.
			IntPtr[] handlesToWaitFOr ={Handle, Cancel.Handle};

			// Clears any earlier CancelWait, so only a cancel issued during this wait ends it.
			Cancel.Reset();
			// This is a wait-any, so the first handle to signal ends the wait; WAIT_OBJECT_0 means
			// the process exited, and the method then returns normally.
			int result = UnsafeNativeMethods.WaitForMultipleObjects(handlesToWaitFOr.Length, handlesToWaitFOr, false, timeout);

			// A failed wait is an error while the process still runs, e.g. when it could not be
			// opened for lack of access; a process that is gone has exited.
			if (result == unchecked((int)0xFFFFFFFF)){
				// The error is read before GetProcesses, whose snapshot calls would replace it. If
				// the id is missing from the list, none of the checks below match and the method
				// returns normally.
				int error = Marshal.GetLastWin32Error();
				foreach (Process process in GetProcesses()){
					if (process.Id == Id)
						throw new Win32Exception(error);
				}
			}

			if (result == (int)Win32.Constants.WaitStatus.WAIT_OBJECT_0 + 1){
				// Cancel Signalled
				throw new OperationCanceledException("Wait canceled");
			}
			if (result == (int)Win32.Constants.WaitStatus.WAIT_TIMEOUT){
				throw new TimeoutException("Waiting expired");
			}
		}

		// ---------------------------------------------------------------------
		public void WaitExit(){
			// The limit is Int32.MaxValue milliseconds, about 24.8 days, not an infinite wait.
			WaitExit(Int32.MaxValue);
		}

		// =====
		public void WaitInMessageLoop(int timeout)
		{
			IntPtr[] handlesToWaitFOr ={Handle, Cancel.Handle};

			Cancel.Reset();
			// Input in the calling thread's queue also ends a wait: it is dispatched and the wait
			// goes on for the rest of the timeout.
			int start = Environment.TickCount;
			int result;
			// The remaining time is recomputed on each pass, e.g. a 1000 ms timeout with 300 ms
			// used waits 700 ms; Math.Max stops it going below zero. WAIT_OBJECT_0 + 2, the index
			// just past both handles, is the input result.
			while ((result = UnsafeNativeMethods.MsgWaitForMultipleObjects(handlesToWaitFOr.Length, handlesToWaitFOr, false, Math.Max(0, timeout - (Environment.TickCount - start)), (int)Constants.QUEUE_STATUS.QS_ALLEVENTS)) == (int)Win32.Constants.WaitStatus.WAIT_OBJECT_0 + handlesToWaitFOr.Length)
				System.Windows.Forms.Application.DoEvents();

			if (result == (int)Win32.Constants.WaitStatus.WAIT_OBJECT_0 + 1){
				// Cancel Signalled
				throw new OperationCanceledException("Wait canceled");
			}
			if (result == (int)Win32.Constants.WaitStatus.WAIT_TIMEOUT){
				throw new TimeoutException("Waiting expired");
			}
		}

		// =====
		public void WaitInMessageLoop(){
			// Uses the same Int32.MaxValue limit as WaitExit().
			WaitInMessageLoop(Int32.MaxValue);
		}

		// ---------------------------------------------------------------------
		public void CancelWait(){
			// Ends a WaitExit or WaitInMessageLoop in progress on this instance with
			// OperationCanceledException. Each wait resets the event when it starts, so a call
			// made before a wait begins does not affect that wait.
			Cancel.Set();
		}

		// ---------------------------------------------------------------------
		public void WaitForInputIdle(int milliseconds){
			// Calls the native WaitForInputIdle through the lazily opened handle; the two-argument
			// call binds to the extern, not to this method.
			int ret = WaitForInputIdle(Handle, milliseconds);

			const int WAIT_OBJECT_0		= 0x00000000;    
			const int WAIT_TIMEOUT		= 0x00000102;		
			const int WAIT_FAILED		= unchecked((int)0xFFFFFFFF);

			// Only three results are mapped; any other value returns without error.
			switch( ret ) {
				case WAIT_TIMEOUT:
					throw new TimeoutException();
				case WAIT_OBJECT_0:
					break;
				case WAIT_FAILED: 
					// The parameterless Win32Exception takes the last Win32 error, which the
					// import records through SetLastError.
					throw new Win32Exception();
			}
		}

		// =====
		public event EventHandler Exited{
			add{
				// Watching starts before the handler is added. After the process has exited and
				// the event has been raised, a new handler registers a new wait but is never
				// called, because the raised flag stays set.
				EnsureWatchingForExit();
				m_onExited += value;
			}
			remove{
				// Removing a handler leaves the registered wait in place.
				m_onExited -= value;
			}
		}


		// ---------------------------------------------------------------------
		Calbelia.Threading.NamedManualResetEvent m_cancel;

        /// <summary>
        /// Thread-pool registration for the exit wait; it is non-null only while watching.
        /// </summary>
        RegisteredWaitHandle					m_registeredWaitHandle;
		/// <summary>
		/// True from EnsureWatchingForExit until StopWatchingForExit. It is checked under
		/// lock(this), so only one registration exists at a time.
		/// </summary>
		bool									m_watchingForExit;
		/// <summary>
		/// Set once Exited has been raised and never cleared, so the event fires at most once per
		/// instance.
		/// </summary>
		bool									m_raisedOnExited;
		/// <summary>
		/// Wait handle that wraps the process handle without owning it.
		/// </summary>
		WaitHandle								m_waitHandle;
		EventHandler							m_onExited;
		/// <summary>
		/// Cached main window; comparing it with NativeWindowHandle.NullWindow decides whether a
		/// lookup is needed.
		/// </summary>
		private NativeWindowHandle m_mainWindowHandle;
		private int m_processId;
		/// <summary>
		/// Executable file name, either given to a constructor or derived lazily by FileName.
		/// </summary>
		private string m_exeFile;
		/// <summary>
		/// Cached by MainWindowTitle after its first read.
		/// </summary>
		private string m_mainWindowTitle;

		#region property Cancel ------------------------------------------------------
		// =====
		private NamedManualResetEvent Cancel{
			get{
				// Creation is double-checked under lock(this), so concurrent callers share one
				// event.
				if (m_cancel == null){
					lock(this){
						if (m_cancel == null){
							m_cancel = new NamedManualResetEvent("", false);
						}
					}
				}
				return m_cancel;
			}
		}
		#endregion

		// ---------------------------------------------------------------------
		protected NativeWindowHandle[] GetProcessMainWindows()
		{
			return NativeWindowHandle.GetProcessMainWindows(this.Id);
		}


		// =====
		private void CreateModules()		{
			// The snapshot is created once under lock(this). The module array is rebuilt from it
			// on every call, so MainModule and Modules never see a newer module list.
			if (m_pms == null){
				lock(this){
					if (m_pms == null){
						m_pms = new ProcessModuleSnapshot(Id, this);
					}
				}
			}
			m_modules = (ProcessModule[])m_pms.ToArray(typeof(ProcessModule));
		}

		// ---------------------------------------------------------------------
		void Close(){
			// There is nothing to release when the handle was never opened, including when
			// OpenProcess failed.
			if (m_handle != IntPtr.Zero){
				// The exit watch is unregistered before the handle it waits on is closed.
				StopWatchingForExit();

				// Close the process handle.
				SafeNativeMethods.CloseHandle(new HandleRef(this, m_handle));
				// Resetting to zero lets a later read of Handle reopen the process.
				m_handle = IntPtr.Zero;
			}
		}

		// ---------------------------------------------------------------------
		private void EnsureWatchingForExit(){
			lock(this){
				// Only the first subscriber registers a wait; later subscribers reuse it while it
				// lasts.
				if (!m_watchingForExit){
					// The wrapper does not own the handle, so the wait never closes it; Close
					// does.
					m_waitHandle = new Process.ProcessWaitHandle(Handle);
					// executeOnlyOnce is true, so the callback runs once on a thread-pool thread.
					m_registeredWaitHandle = 
						ThreadPool.RegisterWaitForSingleObject(m_waitHandle, 
						new WaitOrTimerCallback(CompletionCallback), 
						(object)0,
						-1, // will not time out
						true);
					m_watchingForExit = true;
				}
			}
		}

		// ---------------------------------------------------------------------
		private void StopWatchingForExit(){
			// The unlocked check handles the common case cheaply; it is repeated under the lock so
			// two threads cannot both unregister.
			if (m_watchingForExit)
				lock(this){
					if (m_watchingForExit){
						m_watchingForExit = false;
						m_registeredWaitHandle.Unregister(m_waitHandle);
						m_waitHandle = null;
						m_registeredWaitHandle = null;
					}
				}
		}

		// ---------------------------------------------------------------------
		private void CompletionCallback(Object context, bool wasSignaled)
		{
			// Runs on a thread-pool thread when the process handle signals. The watch is cleared
			// first so that a later Exited subscription can register again.
			StopWatchingForExit();
			RaiseOnExited();
		}

		// =====
		private void RaiseOnExited(){
			// Double-checked so that concurrent callbacks raise Exited at most once.
			if (!m_raisedOnExited){
				lock(this){
					if (!m_raisedOnExited){
						m_raisedOnExited = true;
						OnExited();
					}
				}
			}
		}

		// =====
		protected void OnExited(){
            if (m_onExited != null) {
                // With a synchronizing object that needs invoking, the handlers are queued on its
                // thread with BeginInvoke and the callback does not wait for them; otherwise they
                // run on the current thread.
                if (SynchronizingObject != null && SynchronizingObject.InvokeRequired) {
                    SynchronizingObject.BeginInvoke(m_onExited, new object[] { this, EventArgs.Empty });
                }
                else {
                    m_onExited(this, EventArgs.Empty);
                }
            }
		}

		// ---------------------------------------------------------------------
		internal class ProcessWaitHandle : WaitHandle
		{
			public ProcessWaitHandle(IntPtr handle)
			{
				// ownsHandle is false, so releasing this wrapper leaves the process handle open
				// for Close to release.
				this.SafeWaitHandle = new SafeWaitHandle(handle, false);
			}
				
			protected override void Dispose(bool explicitDisposing)
			{
				// never dispose of the process handle
			}
		}
	}
	// ===========================================================================
}
