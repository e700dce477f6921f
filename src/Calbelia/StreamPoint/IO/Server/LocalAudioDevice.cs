/*
 * Presents a local mixer proxy as a device that owns one Mixer wrapper. The constructor copies the
 * product ids and the name from the proxy. Later proxy swaps are passed on to that Mixer, and
 * disposal tears the Mixer down before the base device.
 */
using System;

using Calbelia.IO;

using MixerProxy = Calbelia.IO.Audio.Proxy.Mixer;

namespace Calbelia.StreamPoint.IO.Server
{
	[Serializable]
	internal class LocalAudioDevice : Device, ILocalAudioDevice
    {
        private Mixer m_mixer;

		public LocalAudioDevice(MixerProxy mixerProxy, IDeviceId id) : base(mixerProxy, id)
		{
			Log.MethodEntry();
			UpdateProductId(mixerProxy.VendorId, mixerProxy.ProductId);
			UpdateFriendlyName(mixerProxy.Name);
			m_mixer = new Mixer(this, mixerProxy);
			m_mixer.AutoSelectable = true;
		}
		
		internal override void NotifyStopped()
		{
		}

		internal override IDisposable DeviceProxy
		{
			get {return base.DeviceProxy;}
			set
			{
				base.DeviceProxy = value;
				// A value that is not a mixer proxy becomes null here, and a null proxy unbinds
				// any lines the mixer has already created.
				m_mixer.MixerProxy = value as MixerProxy;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_mixer.Dispose();
				// With the field cleared, the Mixer property throws DeviceNotAvailableException
				// after disposal instead of handing out a disposed object.
				m_mixer = null;
			}

			base.Dispose(disposing);
        }

		#region IStreamDevice
		public IMixer Mixer
		{
			get
			{
				// Reads the field once, so the null check and the return see the same instance
				// even if disposal runs at the same moment.
				Mixer mixer = m_mixer;
				if (mixer == null) {throw new DeviceNotAvailableException();}
                return mixer;
			}
        }
		#endregion IStreamDevice
	}
}
