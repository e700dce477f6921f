using System;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.ComponentTesting {
	public abstract partial class StreamPointFixture {
		/// <summary>
		/// A media remote that arrives becomes the current one: its device of the engine is the
		/// client layer that the engine gave the remote.
		/// </summary>
		private void OnNewDevice(object sender, EventArgs args) {
			IAtlantaMediaRemote device = ((NewDeviceArgs)args).Device as IAtlantaMediaRemote;
			if (device != null)
				CurrentMediaRemoteDevice = device.ClientLayer as IMediaRemoteDevice;
		}
	}
}
