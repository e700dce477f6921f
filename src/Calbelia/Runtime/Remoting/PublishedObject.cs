using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Calbelia.Runtime.Remoting.Configuration;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An event sender that its process publishes under a service type, for the other processes
	/// of this machine (Client.GetObject/CreateObject). Only one process publishes a service: the
	/// constructor throws AlreadyPublishedException in the others. Dispose withdraws it.
	/// </summary>
	[Serializable]
	public class PublishedObject : EventSender, IRemoteObject
	{
		private static Hashtable s_published = new Hashtable();

		[NonSerialized]
		private IServiceType m_serviceType;
		[NonSerialized]
		private IChannel m_channel;

		/// <summary>A null service type makes an object that is not published.</summary>
		public PublishedObject(IServiceType serviceType)
		{
			m_serviceType = serviceType;
			if (serviceType == null)
				return;
			m_channel = Channels.Publish(serviceType);
			lock (s_published)
			{
				s_published[serviceType.Name] = this;
			}
			RemotingServices.Marshal(this, serviceType.Name, serviceType.Type);
		}

		public IServiceType ServiceType
		{
			get { return m_serviceType; }
		}

		/// <summary>Creates and publishes the object of the given type (built with the service type).</summary>
		public static object Create(IServiceType serviceType, Type type)
		{
			try
			{
				return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { serviceType }, null);
			}
			catch (TargetInvocationException e)
			{
				if (e.InnerException is AlreadyPublishedException)
					throw new AlreadyPublishedException(serviceType.Name, e.InnerException.InnerException);
				throw;
			}
		}

		/// <summary>The object that this process publishes under the service's name, or null.</summary>
		internal static object Get(IServiceType serviceType)
		{
			lock (s_published)
			{
				return s_published[serviceType.Name];
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_serviceType != null)
			{
				RaiseEvent((int)BaseEvents.ServerDisposed, this);
				lock (s_published)
				{
					s_published.Remove(m_serviceType.Name);
				}
				RemotingServices.Disconnect(this);
				Channels.Unpublish(m_channel);
			}
			base.Dispose(disposing);
		}
	}
}
