using System;

namespace Calbelia.Runtime.Remoting.Configuration
{
	/// <summary>
	/// A service that one process publishes and others reach: its name, its contract, the port it
	/// listens on, and the executable that serves it (so that a client can start it).
	/// </summary>
	public interface IServiceType
	{
		string Name { get; }

		Type Type { get; }

		int Port { get; }

		/// <summary>The path of the executable that publishes the service, or null.</summary>
		string CodeBase { get; }

		void RegisterServer(string path);

		void Unregister();
	}
}
