using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Microsoft.Win32;
using Calbelia.Runtime.Remoting.Configuration;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// The channels of this process. Programs find each other on this machine only: a published
	/// service listens on the loopback interface at its port (IServiceType.Port); a client reaches
	/// it at tcp://Host:Port/Name, Host being the setting Software\Calbelia\Runtime\Remoting\Host
	/// (by default "localhost"). A client also listens on the loopback, at a free port, for the
	/// events its handlers receive.
	/// </summary>
	internal sealed class Channels
	{
		private Channels() {}

		public const string SettingsKey = @"Software\Calbelia\Runtime\Remoting";

		private static TcpChannel s_callbackChannel;

		public static string Host
		{
			get
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
				{
					string host = key == null ? null : key.GetValue("Host") as string;
					return host == null ? "localhost" : host;
				}
			}
		}

		public static string Url(IServiceType serviceType)
		{
			return string.Format("tcp://{0}:{1}/{2}", Host, serviceType.Port, serviceType.Name);
		}

		/// <summary>Whether something listens at the service's port.</summary>
		public static bool IsListening(IServiceType serviceType)
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect(Host, serviceType.Port);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}

		/// <summary>Listens at the service's port; throws AlreadyPublishedException when it is taken.</summary>
		public static IChannel Publish(IServiceType serviceType)
		{
			try
			{
				return Register("Calbelia:" + serviceType.Name, serviceType.Port);
			}
			catch (Exception e)
			{
				if (e is SocketException || e.InnerException is SocketException || e is System.Runtime.Remoting.RemotingException)
					throw new AlreadyPublishedException(serviceType.Name, e);
				throw;
			}
		}

		public static void Unpublish(IChannel channel)
		{
			((TcpChannel)channel).StopListening(null);
			ChannelServices.UnregisterChannel(channel);
		}

		/// <summary>Makes sure that this process can receive calls (events, callbacks).</summary>
		public static void EnsureCallbackChannel()
		{
			lock (typeof(Channels))
			{
				if (s_callbackChannel == null)
				{
					s_callbackChannel = Register("Calbelia:Callbacks", 0);
				}
			}
		}

		private static TcpChannel Register(string name, int port)
		{
			IDictionary properties = new Hashtable();
			properties["name"] = name;
			properties["port"] = port;
			properties["bindTo"] = IPAddress.Loopback.ToString();
			properties["machineName"] = Host;
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			TcpChannel channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider);
			ChannelServices.RegisterChannel(channel, false);
			return channel;
		}
	}
}
