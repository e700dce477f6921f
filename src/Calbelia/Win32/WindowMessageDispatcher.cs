using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Win32
{
	/// <summary>
	/// Handles a window message; set callDefWndProc to false to keep the default handling out.
	/// </summary>
	public delegate void WindowMessageHandler(ref Message m, ref bool callDefWndProc);

	/// <summary>
	/// One message window of the process, on a thread of its own: Invoke runs a handler on that
	/// thread and returns the message result; handlers added for a message (by number or by
	/// registered name) run when a driver posts it to <see cref="Window"/>.
	/// </summary>
	public sealed class WindowMessageDispatcher
	{
		private static Log Log = new Log();

		/// <summary>Numbers of registered messages start here, as with RegisterWindowMessage.</summary>
		private const int FirstRegisteredMessage = 0xC000;
		private const int WM_INVOKE = 0x8000;

		private static object s_syncRoot = new object();
		private static Queue s_messages = new Queue();
		private static Hashtable s_handlers = new Hashtable();
		private static Hashtable s_registeredMessages = new Hashtable();
		private static NativeWindowHandle s_window;
		private static Thread s_thread;

		private class Invocation
		{
			public WindowMessageHandler Handler;
			public Message Message;
			public Exception Exception;
			public bool Done;
		}

		private WindowMessageDispatcher()
		{
		}

		public static NativeWindowHandle Window
		{
			get
			{
				EnsureThread();
				return s_window;
			}
		}

		/// <summary>
		/// The number of a message registered by name; the same name always gives the same number.
		/// </summary>
		public static int RegisterWindowMessage(string name)
		{
			lock (s_registeredMessages)
			{
				object id = s_registeredMessages[name];
				if (id == null)
				{
					s_registeredMessages[name] = id = FirstRegisteredMessage + s_registeredMessages.Count;
				}
				return (int)id;
			}
		}

		public static void AddEvent(int msg, WindowMessageHandler handler)
		{
			lock (s_handlers)
			{
				s_handlers[msg] = (WindowMessageHandler)s_handlers[msg] + handler;
			}
		}

		public static void AddEvent(string name, WindowMessageHandler handler)
		{
			AddEvent(RegisterWindowMessage(name), handler);
		}

		public static void RemoveEvent(int msg, WindowMessageHandler handler)
		{
			lock (s_handlers)
			{
				s_handlers[msg] = (WindowMessageHandler)s_handlers[msg] - handler;
			}
		}

		public static void RemoveEvent(string name, WindowMessageHandler handler)
		{
			RemoveEvent(RegisterWindowMessage(name), handler);
		}

		public static IntPtr Invoke(WindowMessageHandler handler)
		{
			return Invoke(handler, IntPtr.Zero, IntPtr.Zero);
		}

		public static IntPtr Invoke(WindowMessageHandler handler, IntPtr wParam)
		{
			return Invoke(handler, wParam, IntPtr.Zero);
		}

		/// <summary>
		/// Runs the handler on the window's thread and returns m.Result; an exception of the
		/// handler is thrown again here.
		/// </summary>
		public static IntPtr Invoke(WindowMessageHandler handler, IntPtr wParam, IntPtr lParam)
		{
			Invocation invocation = new Invocation();
			invocation.Handler = handler;
			invocation.Message = Message.Create(Window.Handle, WM_INVOKE, wParam, lParam);
			if (Thread.CurrentThread == s_thread)
			{
				Run(invocation);
			}
			else
			{
				lock (s_syncRoot)
				{
					s_messages.Enqueue(invocation);
					Monitor.PulseAll(s_syncRoot);
					while (!invocation.Done)
					{
						Monitor.Wait(s_syncRoot);
					}
				}
			}
			if (invocation.Exception != null)
			{
				throw invocation.Exception;
			}
			return invocation.Message.Result;
		}

		/// <summary>
		/// Queues a message for the window, as a driver does; it returns at once.
		/// </summary>
		public static void Post(int msg, IntPtr wParam, IntPtr lParam)
		{
			Message message = Message.Create(Window.Handle, msg, wParam, lParam);
			lock (s_syncRoot)
			{
				s_messages.Enqueue(message);
				Monitor.PulseAll(s_syncRoot);
			}
		}

		public static void Post(string name, IntPtr wParam, IntPtr lParam)
		{
			Post(RegisterWindowMessage(name), wParam, lParam);
		}

		private static void EnsureThread()
		{
			lock (s_syncRoot)
			{
				if (s_thread == null)
				{
					s_window = new NativeWindowHandle(new IntPtr(0x10000 + System.Diagnostics.Process.GetCurrentProcess().Id % 0x1000 * 0x10));
					s_thread = new Thread(new ThreadStart(MessageLoop));
					s_thread.IsBackground = true;
					s_thread.Name = "WindowMessageDispatcher";
					s_thread.Start();
				}
			}
		}

		private static void MessageLoop()
		{
			while (true)
			{
				object item;
				lock (s_syncRoot)
				{
					while (s_messages.Count == 0)
					{
						Monitor.Wait(s_syncRoot);
					}
					item = s_messages.Dequeue();
				}
				Invocation invocation = item as Invocation;
				if (invocation != null)
				{
					Run(invocation);
					lock (s_syncRoot)
					{
						invocation.Done = true;
						Monitor.PulseAll(s_syncRoot);
					}
				}
				else
				{
					Dispatch((Message)item);
				}
			}
		}

		private static void Run(Invocation invocation)
		{
			try
			{
				bool callDefWndProc = true;
				invocation.Handler(ref invocation.Message, ref callDefWndProc);
			}
			catch (Exception exception)
			{
				invocation.Exception = exception;
			}
		}

		private static void Dispatch(Message message)
		{
			WindowMessageHandler handler;
			lock (s_handlers)
			{
				handler = (WindowMessageHandler)s_handlers[message.Msg];
			}
			if (handler == null)
			{
				return;
			}
			try
			{
				bool callDefWndProc = true;
				handler(ref message, ref callDefWndProc);
			}
			catch (Exception exception)
			{
				Log.Error(exception);
			}
		}
	}
}
