/*
 * Fixture base for music tests. Its Initialize overload runs the base StreamPoint setup and then
 * stores the music component that MusicPlayers reads.
 */
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.ComponentTesting {
	public abstract class StreamPointMusicFixture : StreamPointFixture {
        protected Calbelia.StreamPoint.Source.Music.Engine.Component Music;

        public void Initialize(IStreamPoint streamPoint, Calbelia.StreamPoint.Source.Music.Engine.Component music) {
			Initialize(streamPoint);
			this.Music = music;
		}
	}
}
