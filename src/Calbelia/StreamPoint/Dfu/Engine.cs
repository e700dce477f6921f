/*
 * Runs a firmware update of a remote device through an IAtlantaMediaRemote. The engine loads a
 * firmware image from a path and records a status for it, and CanUpdate checks the device's
 * capabilities. StartUpdate then picks one of two background threads. If the device already
 * reports DFU mode, the image is written block by block; otherwise the device shows a prompt and
 * the thread waits for a key. Both threads poll a cancel flag set by CancelUpdate or Dispose, and
 * each reports its outcome through events raised on that worker thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.Runtime.Remoting;
using Calbelia.Collections;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Defines the confirm cancel delegate used to prompt the user when canceling an update
	/// </summary>
	public delegate bool ConfirmCancelDelegate();

	/// <summary>
	/// Defines AtlantaFile Status
	/// </summary>
	public enum AtlantaFwImageStatus
	{
		/// <summary>
		/// Ok is set only by the FirmwareImagePath setter after the image loads; the other values
		/// come from a missing file or from exceptions thrown while loading it.
		/// </summary>
		Ok,
		MissingFile,
		InvalidFileName,
		InvalidImage
	}

	/// <summary>
	/// The UpdateDiagnostic enumeration is defined to help client to quickly enable/disable the UI when checking for update.
	/// </summary>
	public enum UpdateDiagnostic
	{
		/// <summary>
		/// Not Supported
		/// </summary>
		NotSupported,
		/// <summary>
		/// File Image did not been found
		/// </summary>
		MissingFile,
		/// <summary>
		/// The battery level is too low
		/// </summary>
		LowBattery,
		/// <summary>
		/// The Rssi level is not valid
		/// </summary>
		LowRSSI,
		/// <summary>
		/// The device can be updated
		/// </summary>
		Possible
	}

	/// <summary>
	/// The UpdateStatus enumeration is used to reference the Update Status.
	/// </summary>
	public enum UpdateStatus
	{
		/// <summary>
		/// Started means the write thread was launched because the device was already in DFU mode.
		/// NeedUserAction means the prompt thread was launched, and its result arrives later as
		/// DfuAccepted or DfuFailed.
		/// </summary>
		Started,
		NeedUserAction
	}

	/// <summary>
	/// Represents the callback that will handle the <c>Engine.DfuFailed</c>.
	/// </summary>
	/// <param name="sender">The source of the event. </param>
	/// <param name="errorCode">The error code that describe the cause of the failure.</param>
	public delegate void DfuFailedHandler(object sender, int errorCode);

	/// <summary>
	/// Represents the callback that will handle the <c>Engine.DfuProgress</c>.
	/// </summary>
	/// <param name="sender">The source of the event. </param>
	/// <param name="progression">A value between 0.0 and 1.0.</param>
	public delegate void DfuProgressHandler(object sender, float progression);

	/// <summary>
	/// Manages the dfu update
	/// </summary>
	public class Engine : IDisposable
	{
		/// <summary>
		/// The operation succeeded.
		/// </summary>
		public const int SuccessErrorCode = 0;

		/// <summary>
		/// The operation was cancelled by the user.
		/// </summary>
		public const int CancelErrorCode = 1;

		/// <summary>
		/// The Dfu command failed.
		/// </summary>
		public const int CommandFailedErrorCode = 2;

		/// <summary>
		/// The devive is no longer available.
		/// </summary>
		public const int DeviceNotAvailableErrorCode = 3;


		static Log Log = new Log();

		private IAtlantaMediaRemote m_mediaRemote;
		AtlantaFirmwareImage m_firmwareImage = null;

		AtlantaFwImageStatus m_atlantaFwImageStatus;
		/// <summary>
		/// Each StartUpdate call creates one of these, chosen by the device's DFU mode; Dispose
		/// joins whichever exist.
		/// </summary>
		private Thread m_updateThread, m_promptThread;
		/// <summary>
		/// Set on the caller's thread by CancelUpdate or Dispose, and read and cleared by
		/// CheckCancel on the worker thread.
		/// </summary>
		private bool m_cancelUpdate;

		/// <summary>
		/// CheckCancel asks this delegate whether to really cancel; when it is null, cancellation
		/// happens without asking.
		/// </summary>
		private ConfirmCancelDelegate m_confirmCancel = null;

		/// <summary>
		/// OnEventReceived signals this when a key event arrives, and PromptThread waits on it in
		/// 100 ms slices.
		/// </summary>
		ManualResetEvent m_keyPressed;
		/// <summary>
		/// Holds the first key code received since PromptThread cleared it to 0; later keys do not
		/// overwrite it.
		/// </summary>
		int m_keyCode;


		public Engine(IAtlantaMediaRemote mediaRemote)
		{
			Log.MethodEntry(mediaRemote);
			Require.IsNotNull(mediaRemote);

			this.m_mediaRemote = mediaRemote;
			this.m_cancelUpdate = false;

			m_keyPressed = new ManualResetEvent(false);

			try
			{
				// Evaluating DefaultFilePath happens outside the setter's own try block, so an
				// InvalidFileNameException from it is caught here instead.
				this.FirmwareImagePath = AtlantaFirmwareImage.DefaultFilePath;
			}
			catch (InvalidFileNameException)
			{
				m_atlantaFwImageStatus = AtlantaFwImageStatus.InvalidFileName;
			}
		}

		public event EventHandler DfuAccepted;

		public event DfuProgressHandler DfuProgress;

		public event EventHandler DfuDone;

		public event DfuFailedHandler DfuFailed;

		#region Properties
		public IAtlantaMediaRemote MediaRemote
		{
			get { return m_mediaRemote; }
		}

		/// <summary>
		/// Gets or sets the FlirmwareImage file path
		/// </summary>
		public string FirmwareImagePath
		{
			get
			{
				// Returns an empty string when no image is loaded, which includes the case after a
				// failed set.
				if (m_firmwareImage != null)
				{
					return m_firmwareImage.FilePath;
				}
				return string.Empty;
			}

			set
			{
				try
				{
					Log.MethodEntry(value);

					// Cleared first so that a failed load leaves no stale image behind;
					// IsUpdateRequired and CanUpdate then see null.
					m_firmwareImage = null;

					if (!File.Exists(value))
					{
						m_atlantaFwImageStatus = AtlantaFwImageStatus.MissingFile;
					}
					else
					{
						m_firmwareImage = new AtlantaFirmwareImage(value);
						m_atlantaFwImageStatus = AtlantaFwImageStatus.Ok;
					}
				}
				catch (InvalidFileNameException)
				{
					m_atlantaFwImageStatus = AtlantaFwImageStatus.InvalidFileName;
				}
				catch (FirmwareImageException)
				{
					m_atlantaFwImageStatus = AtlantaFwImageStatus.InvalidImage;
				}
			}
		}

		/// <summary>
		/// Gets the Atlanta File Image Status
		/// </summary>
		public AtlantaFwImageStatus AtlantaFwImageStatus
		{
			get
			{
				return m_atlantaFwImageStatus;
			}
		}


		/// <summary>
		/// Gets If the selected firmware and the one on the Atlanta are the same
		/// </summary>
		public bool IsUpdateRequired
		{
			get
			{
				// Any version difference counts, so an older image also reports an update as
				// required. The device's version is queried on every read.
				return (m_firmwareImage != null && m_mediaRemote.FirmwareVersion.CompareTo(m_firmwareImage.Version) != 0);
			}
		}

		/// <summary>
		/// Returns status if update can occur
		/// </summary>
		public UpdateDiagnostic CanUpdate
		{
			get
			{
				if (m_firmwareImage == null)
				{
					return UpdateDiagnostic.MissingFile;
				}

				try
				{
					DeviceCapabilities devCap = m_mediaRemote.GetDeviceCapabilities();

					// Re-queries without delay or limit until the device reports a valid RSSI
					// level.
					while (!devCap.IsRssiLevelValid)
					{
						devCap = m_mediaRemote.GetDeviceCapabilities();
					}

					if (devCap.DfuVersion != 1)
					{
						return UpdateDiagnostic.NotSupported;
					}

					// A device already in DFU mode is reported as Possible before the battery and
					// RSSI thresholds are checked.
					if (devCap.DfuMode)
					{
						return UpdateDiagnostic.Possible;
					}

					if (devCap.BatteryLevel < Configuration.MinBatteryLevel)
					{
						return UpdateDiagnostic.LowBattery;
					}
					if (devCap.RssiLevel < Configuration.MinRssiLevel)
					{
						return UpdateDiagnostic.LowRSSI;
					}

					return UpdateDiagnostic.Possible;
				}
				catch
				{
					// Any failure, including one from the query loop, is rethrown as
					// DeviceNotAvailableException and the original exception is not kept.
					throw new DeviceNotAvailableException();
				}
			}
		}
		#endregion

		// Methods

		public UpdateStatus StartUpdate()
		{
			Log.MethodEntry();

			UpdateStatus updateStatus;

			try
			{
				// The call returns as soon as the thread starts; completion is reported only
				// through the events. The image is not checked here, so a missing image ends in
				// the write thread's general handler as CommandFailedErrorCode.
				DeviceCapabilities devCap = m_mediaRemote.GetDeviceCapabilities();
				if (devCap.DfuMode)
				{
					// Reset so that a cancel requested before this start does not stop the new
					// thread at its first check.
					m_cancelUpdate = false;
					this.m_updateThread = new Thread(new ThreadStart(this.UpdateThread));
					m_updateThread.Name = "DFU Update Thread";
					m_updateThread.Start();

					updateStatus = UpdateStatus.Started;
				}
				else
				{
					m_cancelUpdate = false;
					this.m_promptThread = new Thread(new ThreadStart(this.PromptThread));
					m_promptThread.Name = "DFU Prompt Thread";
					m_promptThread.Start();

					updateStatus = UpdateStatus.NeedUserAction;
				}
			}
			catch
			{
				throw new DeviceNotAvailableException();
			}

			Log.MethodExit(updateStatus);
			return updateStatus;
		}

		/// <summary>
		/// Cancels the update process
		/// </summary>
		public void CancelUpdate(ConfirmCancelDelegate confirmCancel)
		{
			Log.MethodEntry(confirmCancel);
			m_confirmCancel = confirmCancel;
			// Takes effect only when the worker next calls CheckCancel, and the delegate is then
			// invoked on the worker thread.
			this.m_cancelUpdate = true;
		}

		private void RaiseDfuAccepted()
		{
			Log.MethodEntry();
			// All four Raise methods run on the worker thread that calls them, so handlers execute
			// there.
			if (DfuAccepted != null)
			{
				this.DfuAccepted(this, new EventArgs());
			}
		}

		private void RaiseDfuProgress(float progression)
		{
			Log.MethodEntry(progression);
			if (DfuProgress != null)
			{
				this.DfuProgress(this, progression);
			}
		}

		private void RaiseDfuDone()
		{
			Log.MethodEntry();
			if (DfuDone != null)
			{
				this.DfuDone(this, new EventArgs());
			}
		}

		private void RaiseDfuFailed(int errorCode)
		{
			Log.MethodEntry(errorCode);
			if (DfuFailed != null)
			{
				this.DfuFailed(this, errorCode);
			}
		}

		private void CheckCancel()
		{
			if (m_cancelUpdate)
			{
				Log.Info("Operation Canceled");
				// Cleared before asking, so a refused cancel lets the work go on until cancel is
				// requested again.
				m_cancelUpdate = false;

				// if no ConfirmCancel delegate cancel immediatelly
				if (m_confirmCancel != null && m_confirmCancel() == false)
				{
					Log.Info("Cancellation refused by user");
				}
				else
				{
					// Unwinds the worker to its OperationCanceledException handler, which reports
					// CancelErrorCode.
					throw new OperationCanceledException();
				}
			}
		}

		private void PromptThread()
		{
			Log.MethodEntry();

			int dfuResult = CommandFailedErrorCode;

			try
			{
				// Sets the thread's UI culture from the registry so the resource strings below
				// come out in the current language.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(RegistryHelper.GetCurrentCultureValue());

				TextItem textItem1 = new TextItem(new Point(255, 20), Resources.Manager.GetString("FirmwareUpdate1"));
				TextItem textItem2 = new TextItem(new Point(255, 36), Resources.Manager.GetString("FirmwareUpdate2"));
				TextItem textItem3 = new TextItem(new Point(255, 64), Resources.Manager.GetString("PressScrollWheel1"));
				TextItem textItem4 = new TextItem(new Point(255, 80), Resources.Manager.GetString("PressScrollWheel2"));

				m_mediaRemote.Prompt(textItem1, textItem2, textItem3, textItem4);

				// Cleared before subscribing so that a signal left over from an earlier prompt is
				// not taken as this answer.
				m_keyPressed.Reset();
				m_keyCode = 0;

				EventReceiver eventReceiver = EventReceiver.Get(m_mediaRemote);
				eventReceiver.AddEvent((int)EventId.SendEvent, new EventHandler(OnEventReceived), true);

				while (true)
				{
					// Polls every 100 ms so disconnection and cancel requests are noticed while
					// waiting. Any key other than OK counts as a refusal and ends as
					// CancelErrorCode.
					if (m_keyPressed.WaitOne(100, false))
					{
						if (m_keyCode == (int)KeyCodes.RemoteKeyOk)
						{
							break;
						}
						else
						{
							throw new OperationCanceledException();
						}
					}
					if (!m_mediaRemote.IsConnected)
					{
						throw new DeviceNotAvailableException();
					}

					CheckCancel();
				}

				// After acceptance, the firmware valid flag is cleared; the restart in finally
				// follows.
				m_mediaRemote.DfuSetFwValidFlag(false);
				dfuResult = SuccessErrorCode;
			}
			catch (OperationCanceledException)
			{
				dfuResult = CancelErrorCode;
			}
			catch (DeviceNotAvailableException)
			{
				dfuResult = DeviceNotAvailableErrorCode;
			}
			catch (DfuException e)
			{
				dfuResult = CommandFailedErrorCode;
				Log.Warning(e);
			}
			catch (Exception e)
			{
				dfuResult = CommandFailedErrorCode;
				Log.Error(e);
			}
			finally
			{
				try
				{
					// Whatever the outcome, the prompt is cleared, the device restarted and the
					// subscription closed. A device that is no longer available is ignored here.
					m_mediaRemote.Prompt();
					m_mediaRemote.Restart();

					EventReceiver.Close(m_mediaRemote, this);
				}
				catch (DeviceNotAvailableException)
				{
				}
				catch (Exception e)
				{
					Log.Error(e);
				}

				// raise the events
				if (dfuResult == SuccessErrorCode)
				{
					// Success raises DfuAccepted rather than DfuDone; every other outcome raises
					// DfuFailed with its code.
					RaiseDfuAccepted();
				}
				else
				{
					RaiseDfuFailed(dfuResult);
				}
			}

			Log.MethodExit();
		}

		private void OnEventReceived(object sender, EventArgs args)
		{
			EventReceivedArgs eventReceivedArgs = args as EventReceivedArgs;

			Log.MethodEntry(String.Format("SendEvent Token = 0x{0:X2}", eventReceivedArgs.Packet[0]));

			// Check the message length
			if (eventReceivedArgs.Packet.Length != 2)
			{
				return;
			}
			// It is a Send Event feedback ?
			if (eventReceivedArgs.Packet[0] != (int)DeviceCommandSet.SendEvent)
			{
				return;
			}

			Log.Info("Key pressed - KeyCode = 0x{0:X2}", eventReceivedArgs.Packet[1]);
			// Keeps only the first key since the reset, so a quick second press cannot replace an
			// OK with another key.
			if (m_keyCode == 0)
			{
				m_keyCode = eventReceivedArgs.Packet[1];
			}

			m_keyPressed.Set();
		}

		private void UpdateThread()
		{
			Log.MethodEntry();

			int dfuResult = CommandFailedErrorCode;
			int blockLength = Configuration.MaxBlockLength;

			bool writeInFile = false;
			bool checkBlock = false;
			bool simulate = false;

			Thread.CurrentThread.CurrentUICulture = new CultureInfo(RegistryHelper.GetCurrentCultureValue());

			// Check DfuTest reg keys
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\DfuTest\", true);
			if (regKey != null)
			{
				// Removing Failure at the start keeps a previous run's value from carrying over.
				regKey.DeleteValue("Failure", false);

				object regValue = regKey.GetValue("WriteInFile");
				if (regValue != null && Convert.ToBoolean(regValue))
				{
					writeInFile = true;
				}

				regValue = regKey.GetValue("CheckBlock");
				if (regValue != null && Convert.ToBoolean(regValue))
				{
					checkBlock = true;
				}

				regValue = regKey.GetValue("SimulateDfuCommands");
				if (regValue != null && Convert.ToBoolean(regValue))
				{
					simulate = true;
				}
			}

			StreamWriter file = null;

			if (writeInFile)
			{
				string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "FwImage.log");
				File.Delete(fileName);
				file = File.CreateText(fileName);
			}

			try
			{
				if (!simulate)
				{
					// The chip is erased once before any block is written.
					m_mediaRemote.DfuChipErase();
				}

				// Records are merged into runs. A run is written as one block when the next record
				// is in another bank, does not start right after the run, or would push it past
				// blockLength. With blockLength 256 and 100-byte records at 0, 100 and 200, the
				// run 0..199 is written and a new run starts at 200. A single record longer than
				// blockLength is still written as one block.
				MemoryLocation location = m_firmwareImage.Records[0].DestinationLocation;
				byte[] data = m_firmwareImage.Records[0].Data;

				for (int i = 1; i < m_firmwareImage.Records.Length; i++)
				{
					MemoryLocation nextLocation = m_firmwareImage.Records[i].DestinationLocation;
					byte[] nextData = m_firmwareImage.Records[i].Data;

					if (nextLocation.Bank != location.Bank || nextLocation.Address != location.Address + data.Length
						|| data.Length + nextData.Length > blockLength)
					{
						MemoryBlock block = new MemoryBlock(location, data);

						if (simulate)
						{
							// Failure is read for each block, so setting it during a run makes the
							// next block fail.
							object regValue = regKey.GetValue("Failure");
							if (regValue != null && Convert.ToBoolean(regValue))
							{
								throw new DfuException();
							}
							Thread.Sleep(5);
						}
						else
						{
							m_mediaRemote.DfuWriteBlock(block);
						}

						if (writeInFile)
						{
							using (ISagaRequest request = DfuWriteBlock.BuildDfuSagaRequest(block))
							{
								file.Write(String.Format("{0:X2}", request.RequestPacket.Token));
								file.WriteLine(ArrayServices.ToString(request.RequestPacket, 0, request.RequestPacket.Length, "X2", ""));
							}
						}

						if (checkBlock && !simulate)
						{ // Check write block only if necessary
							// Reads the block back from the device; a mismatch throws
							// DfuException, which ends as CommandFailedErrorCode.
							MemoryBlock writeBlock = m_mediaRemote.DfuReadBlock(location, data.Length);
							Require.AreEqual(block, writeBlock, "Check Write Block failed", typeof(DfuException));
						}

						location = nextLocation;
						data = nextData;
					}
					else
					{
						byte[] merge = new byte[data.Length + nextData.Length];
						data.CopyTo(merge, 0);
						Array.Copy(nextData, 0, merge, data.Length, nextData.Length);
						data = merge;
					}

					this.CheckCancel();

					// Progress is i divided by the record count, so it stays below 1.0; with 4
					// records it reports 0.25, 0.5 and 0.75, and no final progress is raised.
					float progress = (float)i / (float)m_firmwareImage.Records.Length;
					RaiseDfuProgress(progress);
				}

				// last block
				MemoryBlock lastBlock = new MemoryBlock(location, data);

				if (simulate)
				{
					object regValue = regKey.GetValue("Failure");
					if (regValue != null && Convert.ToBoolean(regValue))
					{
						throw new DfuException();
					}
					Thread.Sleep(10);
				}
				else
				{
					m_mediaRemote.DfuWriteBlock(lastBlock);
				}

				if (writeInFile)
				{
					using (ISagaRequest request = DfuWriteBlock.BuildDfuSagaRequest(lastBlock))
					{
						file.Write(String.Format("{0:X2}", request.RequestPacket.Token));
						file.WriteLine(ArrayServices.ToString(request.RequestPacket, 0, request.RequestPacket.Length, "X2", ""));
					}
				}

				if (checkBlock && !simulate)
				{ // Check write block only if necessary
					MemoryBlock writeBlock = m_mediaRemote.DfuReadBlock(location, data.Length);
					Require.AreEqual(lastBlock, writeBlock, "Check Write Block failed", typeof(DfuException));
				}

				// This is the last chance to cancel; the firmware valid flag is set only after
				// every block was written and, if enabled, checked.
				this.CheckCancel();

				// mark firmware valid
				m_mediaRemote.DfuSetFwValidFlag(true);

				dfuResult = SuccessErrorCode;
			}
			catch (OperationCanceledException)
			{
				dfuResult = CancelErrorCode;
			}
			catch (DeviceNotAvailableException)
			{
				dfuResult = DeviceNotAvailableErrorCode;
			}
			catch (DfuException e)
			{
				dfuResult = CommandFailedErrorCode;
				Log.Warning(e);
			}
			catch (Exception e)
			{
				dfuResult = CommandFailedErrorCode;
				Log.Error(e);
			}
			finally
			{
				if (writeInFile)
				{
					// Closed before the restart so the log is complete even when the update
					// failed.
					file.Close();
				}

				try
				{
					// The device is restarted in every outcome, success or failure.
					m_mediaRemote.Restart();
				}
				catch (DeviceNotAvailableException)
				{
				}
				catch (Exception e)
				{
					Log.Error(e);
				}

				if (dfuResult == SuccessErrorCode)
				{
					RaiseDfuDone();
				}
				else
				{
					RaiseDfuFailed(dfuResult);
				}
			}

			Log.MethodExit();
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Any delegate stored by an earlier CancelUpdate is still asked, so a refusal there
			// keeps the thread running and Join keeps waiting.
			this.m_cancelUpdate = true;

			// Join has no timeout; a prompt thread waiting for a key stops at its next 100 ms poll
			// through CheckCancel.
			if (this.m_promptThread != null && m_promptThread.ThreadState != ThreadState.Unstarted)
			{
				this.m_promptThread.Join();
			}
			if (this.m_updateThread != null && m_updateThread.ThreadState != ThreadState.Unstarted)
			{
				this.m_updateThread.Join();
			}

			// Releases the event subscriptions made for this engine on any remote.
			EventReceiver.Close(this);
		}

		#endregion
	}
}
