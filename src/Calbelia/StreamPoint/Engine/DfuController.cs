namespace Calbelia.StreamPoint.Engine
{
	using System;
	using System.Collections;
	using System.Threading;
	using Calbelia.Diagnostics.Log;
	using Calbelia.IO;
	using Calbelia.Runtime.Remoting;
	using Calbelia.StreamPoint.Dfu;
	using Calbelia.StreamPoint.IO;

	/// <summary>
	/// Keeps the media remotes' firmware up to date. Each time a remote connects, a Dfu.Engine
	/// compares its firmware with the image beside the program; when they differ and the remote
	/// can take the update, the user is asked on the remote. Once accepted, the remote restarts in
	/// DFU mode, connects again and the image is written. One update runs at a time.
	/// </summary>
	public class DfuController : Disposable
	{
		[NonSerialized] private static Log Log = new Log();

		private object m_syncRoot = new object();
		// The prompt or the update in progress, or null.
		private Dfu.Engine m_dfuEngine;
		// A remote that connected while m_dfuEngine was busy; it is checked when that one ends.
		private IAtlantaMediaRemote m_pendingRemote;
		// The remotes updated or whose user refused the update; they are not asked again.
		private Hashtable m_finishedRemotes = new Hashtable();

		public DfuController() : this(Calbelia.StreamPoint.StreamPointEngine.Instance.DeviceManager)
		{
		}

		public DfuController(IDeviceManager deviceManager)
		{
			Log.MethodEntry(deviceManager);
			EventReceiver.Get(deviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));
		}

		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry(disposing);
			if (disposing)
			{
				EventReceiver.Close(this);
				Dfu.Engine dfuEngine;
				lock (m_syncRoot)
				{
					dfuEngine = m_dfuEngine;
					m_dfuEngine = null;
					m_pendingRemote = null;
				}
				// Cancels the running prompt or update and waits for it to end.
				if (dfuEngine != null)
				{
					dfuEngine.Dispose();
				}
			}
		}

		private void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			IDeviceManager deviceManager = sender as IDeviceManager;
			EventReceiver.Get(deviceManager).SubscribeEvent((int) DeviceManagerEvent.NewDevice, new EventHandler(OnNewDevice));
		}

		private void OnNewDevice(object sender, EventArgs args)
		{
			IDevice device = (args as NewDeviceArgs).Device;
			if (device is IAtlantaMediaRemote)
			{
				EventReceiver.Get(device).Subscribe(new EventHandler(OnDeviceSubscribe));
			}
		}

		private void OnDeviceSubscribe(object sender, EventArgs args)
		{
			IAtlantaMediaRemote atlanta = sender as IAtlantaMediaRemote;
			EventReceiver.Get(atlanta).SubscribeEvent((int) DeviceEvent.Connected, new EventHandler(OnDeviceConnected), true);
		}

		private void OnDeviceConnected(object sender, EventArgs args)
		{
			CheckForUpdate(sender as IAtlantaMediaRemote);
		}

		/// <summary>
		/// Starts the prompt, or the update when the remote is already in DFU mode, if the image
		/// differs from the remote's firmware and the remote can be updated.
		/// </summary>
		private void CheckForUpdate(IAtlantaMediaRemote atlanta)
		{
			Log.MethodEntry(atlanta);
			lock (m_syncRoot)
			{
				if (m_finishedRemotes.Contains(atlanta))
				{
					return;
				}
				if (m_dfuEngine != null)
				{
					m_pendingRemote = atlanta;
					return;
				}

				Dfu.Engine dfuEngine = new Dfu.Engine(atlanta);
				try
				{
					if (!dfuEngine.IsUpdateRequired || dfuEngine.CanUpdate != UpdateDiagnostic.Possible)
					{
						dfuEngine.Dispose();
						return;
					}

					dfuEngine.DfuAccepted += new EventHandler(OnDfuAccepted);
					dfuEngine.DfuDone += new EventHandler(OnDfuDone);
					dfuEngine.DfuFailed += new DfuFailedHandler(OnDfuFailed);
					m_dfuEngine = dfuEngine;

					UpdateStatus status = dfuEngine.StartUpdate();
					Log.Info("Firmware update of {0}: {1}", atlanta.FirmwareVersion, status);
				}
				catch (DeviceNotAvailableException)
				{
					// The remote was disconnected; it is checked again when it connects.
					m_dfuEngine = null;
					dfuEngine.Dispose();
				}
			}
		}

		private void OnDfuAccepted(object sender, EventArgs args)
		{
			// The remote restarts in DFU mode; the update starts when it connects again.
			Release((Dfu.Engine) sender, false);
		}

		private void OnDfuDone(object sender, EventArgs args)
		{
			Log.Info("Firmware update done");
			Release((Dfu.Engine) sender, true);
		}

		private void OnDfuFailed(object sender, int errorCode)
		{
			Log.Warning("Firmware update failed, error {0}", errorCode);
			// A refusal on the remote is final; other failures are retried at the next connection.
			Release((Dfu.Engine) sender, errorCode == Dfu.Engine.CancelErrorCode);
		}

		/// <summary>
		/// Called on the engine's own thread: the engine is disposed on another one, since its
		/// Dispose waits for that thread.
		/// </summary>
		private void Release(Dfu.Engine dfuEngine, bool finished)
		{
			IAtlantaMediaRemote pendingRemote;
			lock (m_syncRoot)
			{
				if (m_dfuEngine != dfuEngine)
				{
					return;
				}
				if (finished)
				{
					m_finishedRemotes[dfuEngine.MediaRemote] = true;
				}
				m_dfuEngine = null;
				pendingRemote = m_pendingRemote;
				m_pendingRemote = null;
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(DisposeEngine), dfuEngine);

			if (pendingRemote != null)
			{
				CheckForUpdate(pendingRemote);
			}
		}

		private static void DisposeEngine(object dfuEngine)
		{
			((Dfu.Engine) dfuEngine).Dispose();
		}
	}
}
