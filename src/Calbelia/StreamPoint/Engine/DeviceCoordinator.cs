/*
 * Watches the engine's device manager for newly found devices and wraps each Atlanta media remote
 * among them in a media remote device that uses one shared configuration. Initialize loads that
 * configuration from disk if the file exists, then subscribes to the device manager. That
 * subscription callback hooks the NewDevice event, whose handler builds the device. Dispose drops
 * the configuration and closes the event receiver and the media remote component.
 */
namespace Calbelia.StreamPoint.Engine
{
	using System;
	using Calbelia.StreamPoint.Core;
	using Calbelia.StreamPoint.Base;
	using Calbelia.StreamPoint.IO;
	using Calbelia.StreamPoint.IO.Server;
	using Calbelia.StreamPoint.Device.MediaRemote;
	using Calbelia.Runtime.Remoting;
	using Calbelia.StreamPoint.Engine;
	using Calbelia.Diagnostics.Log;

	//-----------------------------------------------------------------------------
	internal class DeviceCoordinator : Disposable
	{
		[NonSerialized] private static Log Log = new Log();
		/// <summary>
		/// Stays null until Initialize finds the configuration file or the first media remote
		/// arrives; the same instance is then passed to each device created.
		/// </summary>
		private MediaRemoteDeviceConfiguration m_mediaRemoteConfiguration = null;

		public void Initialize()
		{
			LoadMediaRemoteConfiguration();

			EventReceiver.Get(Calbelia.StreamPoint.StreamPointEngine.Instance.DeviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));
		}

		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry( disposing );
			if (disposing)
			{
				m_mediaRemoteConfiguration = null;
				EventReceiver.Close(this);
				Calbelia.StreamPoint.Device.MediaRemote.Component.Close();
			}
		}

		public MediaRemoteDeviceConfiguration MediaRemoteConfiguration
		{
			get { return m_mediaRemoteConfiguration; }
		}
		
		private IStreamPoint StreamPoint
		{
			get { return Component.Instance; }
		}

		private void LoadMediaRemoteConfiguration()
		{
			// An already held configuration is kept, so a repeated call doesn't reload it.
			if (m_mediaRemoteConfiguration != null) { return; }

			// The configuration file doesn't yet exist
			if (!System.IO.File.Exists(Configuration.DeviceConfigurationFilePath)) { return; }

			m_mediaRemoteConfiguration = new MediaRemoteDeviceConfiguration(Configuration.DeviceConfigurationFilePath);
		}

		private IMediaRemoteDevice CreateMediaRemoteDevice(IAtlantaMediaRemote device)
		{
			Log.MethodEntry(device);
			// With no file on disk at startup, the first media remote creates the configuration at
			// that path and saves it, so later runs load it.
			if (m_mediaRemoteConfiguration == null)
			{
				m_mediaRemoteConfiguration = new MediaRemoteDeviceConfiguration(Configuration.DeviceConfigurationFilePath);
				m_mediaRemoteConfiguration.Save();
			}

			IMediaRemoteDevice mediaRemote = Calbelia.StreamPoint.Device.MediaRemote.Component.Create(device, StreamPoint, m_mediaRemoteConfiguration);
			Log.MethodExit();
			return mediaRemote;
		}

		private void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			Calbelia.StreamPoint.IO.IDeviceManager deviceManager = (sender as Calbelia.StreamPoint.IO.IDeviceManager);
			EventReceiver deviceReceiver = EventReceiver.Get(deviceManager);
			// Registers for NewDevice on the device manager that raised this callback.
			deviceReceiver.SubscribeEvent((int) IO.DeviceManagerEvent.NewDevice, new EventHandler(OnNewDevice));
		}

		private void OnNewDevice(object sender, EventArgs args)
		{
			Log.LogMethodEntry();
			IO.IDevice device = (args as IO.NewDeviceArgs).Device;

			// Other device kinds are ignored.
			if (device is Calbelia.StreamPoint.IO.IAtlantaMediaRemote)
			{
				CreateMediaRemoteDevice(device as Calbelia.StreamPoint.IO.IAtlantaMediaRemote);
			}
			Log.LogMethodExit();
		}

	}
}
