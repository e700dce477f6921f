/*
 * Reports which installed music players StreamPoint gathers content from, and what kind of
 * content. SetUp resets the log baselines before every test, and TearDown logs the elapsed time
 * and memory for it. PlayerInfo walks the music component's applications and logs, for each one,
 * whether it is available, its library's aggregation mode, and which kinds of data are aggregated.
 */
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class MusicPlayers : StreamPointMusicFixture {
		const int RepetitionCount = 10;
		const int Delay = 10000; // in ms
		
		[TestFixtureSetUp]
		public void FixtureSetUp() {

		}
		
		[TestFixtureTearDown]
		public void FixtureTearDown() {

		}
	
		[SetUp]
		public void SetUp() {	
			// The baseline is taken per test, so TearDown's figures cover only that test method.
			Log.Reset();
		}
		
		[TearDown]
		public void TearDown() {
			Log.Elapsed("Time                  ", "The time to do T={The time to act upon repository}");
			Log.IncrementalMemory("IncrementalMemory     ", "The incremental memory used to do T");
			Log.TotalMemory("TotalMemory           ", "The total memory used to do T");
			Log.IncrementalWorkingSet("IncrementalWorkingSet ", "The incremental working set used to do T");
			Log.TotalWorkingSet("TotalWorkingSet       ", "The total working set used to do T");
		}
	
		[Test(TestType.Validation,"Verify from which music players content is aggregated")]
		public void PlayerInfo( ) {			
			// Music here is the inherited music-component field, not the Music fixture class.
			foreach (IMusicApplication player in Music.Applications ) {
				Log.Value(player.Name + " installed ", player.Available.ToString(), "verify that the application is available");
				// Players without a library get only the availability row.
				if (player.Library != null) {
					Log.Value(player.Name + " library aggregation mode ", player.Library.AggregationMode.ToString(), "");
					if (player.Library.AggregationMode != AggregationMode.None) {
						// Concatenates the enabled kinds, each followed by a space. For example,
						// tracks and playlists enabled gives "Tracks Playlists ".
						Log.Value(player.Name + " library aggregation ", (player.Library.TracksAggregationEnabled ? "Tracks " : "")+(player.Library.PlaylistsAggregationEnabled ? "Playlists " : "") + (player.Library.RadiosAggregationEnabled ? "Radio " : ""), "shows which data from that player is aggregated");
					} else {
						Log.Value(player.Name + " library aggregation ", "n/a", "only applies if aggregation is enabled");
					}
				}
			}								
		}
	}
}
