/*
 * Fixture base for MediaRemote tests. Its Initialize overload runs the base Initialize first, so
 * the StreamPoint and device subscription are set up, and then stores the MediaRemote component.
 */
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
	public abstract class StreamPointMediaRemoteFixture : StreamPointFixture {
		Device.MediaRemote.Component MediaRemote;
        public void Initialize(IStreamPoint streamPoint, Device.MediaRemote.Component mediaRemote) {
			Initialize(streamPoint);
            MediaRemote = mediaRemote;
        }
    }
}
