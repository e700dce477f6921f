using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using Calbelia.Runtime.Remoting.Configuration;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Reaches the objects that the processes of this machine publish. GetObject only connects:
	/// it gives null when the service is not running. CreateObject also starts the server that
	/// is registered for the service (IServiceType.RegisterServer) and waits for it.
	/// Within the publishing process both give the object itself.
	/// </summary>
	public sealed class Client
	{
		private Client() {}

		/// <summary>How long CreateObject waits for a server it started, in milliseconds.</summary>
		public static int StartTimeout = 30000;

		public static object GetObject(IServiceType serviceType)
		{
			object local = PublishedObject.Get(serviceType);
			if (local != null)
				return local;
			if (!Channels.IsListening(serviceType))
				return null;
			Channels.EnsureCallbackChannel();
			return Activator.GetObject(serviceType.Type, Channels.Url(serviceType));
		}

		public static object CreateObject(IServiceType serviceType)
		{
			object obj = GetObject(serviceType);
			if (obj != null)
				return obj;

			string codeBase = serviceType.CodeBase;
			if (codeBase == null || !File.Exists(codeBase))
				throw new RemotingException(string.Format("The service {0} is not running and no server is registered for it", serviceType.Name));
			StartServer(codeBase);

			for (int waited = 0; waited < StartTimeout; waited += 100)
			{
				obj = GetObject(serviceType);
				if (obj != null)
					return obj;
				Thread.Sleep(100);
			}
			throw new RemotingException(string.Format("The server {0} of the service {1} did not start", codeBase, serviceType.Name));
		}

		/// <summary>Connects on a thread of the pool; onObject gets the object as sender.</summary>
		public static Connection GetObject(IServiceType serviceType, EventHandler onObject)
		{
			return new Connection(serviceType, false, onObject);
		}

		public static Connection CreateObject(IServiceType serviceType, EventHandler onObject)
		{
			return new Connection(serviceType, true, onObject);
		}

		/// <summary>
		/// Starts a server; a .NET executable is started by the runtime that runs this process
		/// when that runtime is not the system's (Mono).
		/// </summary>
		private static void StartServer(string codeBase)
		{
			ProcessStartInfo info = new ProcessStartInfo(codeBase);
			if (Type.GetType("Mono.Runtime") != null && codeBase.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
			{
				info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + codeBase + "\"");
			}
			info.UseShellExecute = false;
			info.WorkingDirectory = Path.GetDirectoryName(codeBase);
			Process.Start(info);
		}

		/// <summary>
		/// A connection made in the background: when the object is reached, onObject is called with
		/// it as sender; Close drops the call if it has not happened yet.
		/// </summary>
		public class Connection
		{
			private IServiceType m_serviceType;
			private bool m_create;
			private EventHandler m_onObject;
			private object m_object;
			private Exception m_exception;
			private ManualResetEvent m_done = new ManualResetEvent(false);

			internal Connection(IServiceType serviceType, bool create, EventHandler onObject)
			{
				m_serviceType = serviceType;
				m_create = create;
				m_onObject = onObject;
				ThreadPool.QueueUserWorkItem(new WaitCallback(Connect));
			}

			public object Object
			{
				get { return m_object; }
			}

			/// <summary>Why the connection failed, or null.</summary>
			public Exception Exception
			{
				get { return m_exception; }
			}

			public bool Wait(int timeout)
			{
				return m_done.WaitOne(timeout, false);
			}

			public void Close()
			{
				lock (this)
				{
					m_onObject = null;
				}
			}

			private void Connect(object state)
			{
				try
				{
					m_object = m_create ? CreateObject(m_serviceType) : GetObject(m_serviceType);
					EventHandler onObject;
					lock (this)
					{
						onObject = m_onObject;
					}
					if (m_object != null && onObject != null)
						onObject(m_object, EventArgs.Empty);
				}
				catch (Exception e)
				{
					m_exception = e;
					new Calbelia.Diagnostics.Log.Log().Error(e);
				}
				finally
				{
					m_done.Set();
				}
			}
		}
	}
}
