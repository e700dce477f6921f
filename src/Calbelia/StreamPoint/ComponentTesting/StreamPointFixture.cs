/*
 * Base fixture that keeps the StreamPoint instance and the current MediaRemote device for its
 * subclasses. Initialize must run before tests use StreamPoint. It stores the instance and
 * subscribes through EventReceiver to the engine's device manager. When that subscription calls
 * back, OnDeviceManagerSubscribe registers OnNewDevice for event 0 of the same manager.
 */
using System;

using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.ComponentTesting {
	public abstract partial class StreamPointFixture : FixtureBase {
        protected IStreamPoint StreamPoint;
        /// <summary>
        /// Device that the prompt tests check for and cast to a prompt provider.
        /// </summary>
        protected IMediaRemoteDevice CurrentMediaRemoteDevice;

        public void Initialize(IStreamPoint streamPoint) {
            this.StreamPoint = streamPoint;
            // StreamPoint must be set first because the subscription reads its engine's device
            // manager.
            InitCurrentMediaRemoteDevice();
        }

        private void InitCurrentMediaRemoteDevice() {
            EventReceiver.Get(StreamPoint.StreamPointEngine.DeviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));
        }

        private void OnDeviceManagerSubscribe(object sender, EventArgs args) {
            // The device manager arrives as the sender, and its receiver is looked up again from
            // it.
            IDeviceManager deviceManager = sender as IDeviceManager;
            EventReceiver eventReceiver = EventReceiver.Get(deviceManager);
            eventReceiver.SubscribeEvent(0, new EventHandler(OnNewDevice));
        }
    }
}
