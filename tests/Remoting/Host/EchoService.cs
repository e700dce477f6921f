/*
 * A host process publishes EchoService under the IEchoService service type and blocks until a
 * client calls Exit. Raise fires event 0 with an EchoArgs, which subscribers in other processes
 * receive. Main returns 1 when the service is already published and 0 after Exit.
 */
using System;
using System.Threading;
using Calbelia.Runtime.Remoting;
using Calbelia.Runtime.Remoting.Configuration;

namespace Calbelia.Runtime.Remoting.Tests
{
	public interface IEchoService : IEventSender, IRemoteObject
	{
		/// <summary>Raises event 0 with the text.</summary>
		void Raise(string text);

		void Exit();
	}

	/// <summary>
	/// Marked serializable so the event arguments can cross the process boundary to subscribers.
	/// </summary>
	[Serializable]
	public class EchoArgs : EventArgs
	{
		public readonly string Text;

		public EchoArgs(string text)
		{
			Text = text;
		}
	}

	/// <summary>Published by this process (Main) until a client calls Exit.</summary>
	public class EchoService : PublishedObject, IEchoService
	{
		/// <summary>
		/// Static, so Exit on the published instance releases the wait in Main.
		/// </summary>
		private static readonly ManualResetEvent Exited = new ManualResetEvent(false);

		public static IServiceType ServiceType
		{
			get { return new LocalServiceType(typeof(IEchoService)); }
		}

		public EchoService(IServiceType serviceType) : base(serviceType)
		{
		}

		public void Raise(string text)
		{
			// Starts raising event 0 without waiting for the subscribers to handle it.
			BeginRaiseEvent(0, this, new EchoArgs(text));
		}

		public void Exit()
		{
			Exited.Set();
		}

		static int Main()
		{
			try
			{
				PublishedObject.Create(ServiceType, typeof(EchoService));
			}
			catch (AlreadyPublishedException)
			{
				// Another process already publishes the service, so this one exits at once.
				return 1;
			}
			Exited.WaitOne();
			// Lets the reply to Exit reach the client.
			Thread.Sleep(200);
			return 0;
		}
	}
}
