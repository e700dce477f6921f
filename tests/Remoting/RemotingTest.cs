/*
 * Registers RemotingTestHost.exe as the server for the echo service type, then reaches the service
 * through Client. One test creates the object, subscribes to its event 0 and checks that the
 * echoed text and sender arrive in this process. The others check that a second publisher is
 * refused and that a type with no running service or registered server is not reached. Teardown
 * asks any running host to exit and removes the registration.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using Calbelia.Runtime.Remoting.Configuration;
using NUnit.Framework;

namespace Calbelia.Runtime.Remoting.Tests
{
	/// <summary>
	/// A service published by another process (RemotingTestHost, registered as its server) is
	/// started and reached through the client, and its events reach this process.
	/// </summary>
	[TestFixture]
	public class RemotingTest
	{
		private interface INotRunning : IRemoteObject
		{
		}

		private string m_received;
		private object m_sender;
		private readonly ManualResetEvent m_event = new ManualResetEvent(false);

		[OneTimeSetUp]
		public void RegisterServer()
		{
			// The host executable is expected beside the test assembly.
			EchoService.ServiceType.RegisterServer(Path.Combine(Path.GetDirectoryName(typeof(IEchoService).Assembly.Location), "RemotingTestHost.exe"));
		}

		[OneTimeTearDown]
		public void StopServer()
		{
			IEchoService service = (IEchoService)Client.GetObject(EchoService.ServiceType);
			// GetObject gives null when no host is running, so Exit is sent only to a live
			// service.
			if (service != null)
				service.Exit();
			EchoService.ServiceType.Unregister();
		}

		private void OnEcho(object sender, EventArgs args)
		{
			m_sender = sender;
			m_received = ((EchoArgs)args).Text;
			m_event.Set();
		}

		[Test]
		public void CreateObjectStartsTheServerAndItsEventsReachTheReceiver()
		{
			IEchoService service = (IEchoService)Client.CreateObject(EchoService.ServiceType);
			// Created in the host process, the service is reached here only through a remoting
			// proxy.
			Assert.IsTrue(RemotingServices.IsTransparentProxy(service));

			EventReceiver.Get(service).SubscribeEvent(0, new EventHandler(OnEcho));
			try
			{
				service.Raise("hello");
				Assert.IsTrue(m_event.WaitOne(10000, false), "event not received");
				Assert.AreEqual("hello", m_received);
				// The sender arrives as the service itself, reached through the IEchoService
				// interface.
				Assert.IsTrue(m_sender is IEchoService);
				Assert.IsTrue(service.HasEvent(0));
			}
			finally
			{
				// Closing this process's receiver drops its subscriptions, which the check after
				// the finally block relies on.
				EventReceiver.Close(this);
			}
			Assert.IsFalse(service.HasEvent(0), "Close unsubscribes");
		}

		[Test]
		public void ASecondPublisherGetsAlreadyPublished()
		{
			// Makes sure the host is running and already holds the publication.
			Client.CreateObject(EchoService.ServiceType);

			Assert.Throws<AlreadyPublishedException>(delegate { PublishedObject.Create(EchoService.ServiceType, typeof(EchoService)); });
		}

		[Test]
		public void AServiceNotRunningIsNotReached()
		{
			// No server is ever registered for this interface.
			LocalServiceType notRunning = new LocalServiceType(typeof(INotRunning));

			Assert.IsNull(Client.GetObject(notRunning));
			// With no running service, CreateObject must start a server and has none to start.
			Assert.Throws<RemotingException>(delegate { Client.CreateObject(notRunning); }, "no server registered");
		}
	}
}
