using System;
using System.Collections;
using Calbelia.IO.Bluetooth;

namespace Calbelia.Doco.Proxy
{
	/// <summary>
	/// Defines a Device object that is managed by a DeviceManager
	/// </summary>
	public interface IDevice: IDisposable
	{
		/// <summary>
		/// Gets the manager that manages this device
		/// </summary>
		DeviceManager Manager { get; }

		/// <summary>
		/// Gets the id (bluetooth address) of this device
		/// </summary>
		Address Id { get; }

		/// <summary>
		/// Gets the name of this device
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the device's properties.
		/// </summary>
		IDictionary Properties { get; }
	}
}
