/*
 * Saves the current preferred wave-out and wave-in devices, clears the per-user Sound Mapper key,
 * sets preferred devices and checks what MixerWrapper reports as the default play and record
 * devices. The finally block restores both saved device indices and clears the key again, so the
 * machine's settings survive the test.
 */
using Calbelia.IO.Audio;
using Calbelia.MixerAPI;
using Calbelia.Stubs.Audio;
using Microsoft.Win32;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests.IO
{
	/// <summary>
	/// 035's sound mapper settings over the simulated audio devices: the PC's onboard audio plays
	/// and records, the music transmitter only plays.
	/// </summary>
	[TestFixture]
	public class MixerWrapperTest
	{
		private const string SoundMapper = @"Software\Microsoft\Multimedia\Sound Mapper";

		[Test]
		public void PreferredOutputAndRecordDeviceAreEachKept()
		{
			int waveOut = WinMM.GetPreferredDevice(MixerObjectType.WaveOut);
			int waveIn = WinMM.GetPreferredDevice(MixerObjectType.WaveIn);
			// The second argument makes the delete a no-op when the key is absent, so the test
			// also runs on a machine with no stored Sound Mapper settings.
			Registry.CurrentUser.DeleteSubKeyTree(SoundMapper, false);
			try
			{
				WinMM.SetPreferredDevice(MixerObjectType.WaveOut, MixerWrapper.GetWaveOutId(WinMM.TransmitterName));
				// Record goes to device 0 while output goes to the transmitter, so the two choices
				// differ and each must be kept on its own.
				WinMM.SetPreferredDevice(MixerObjectType.WaveIn, 0);
				Assert.AreEqual(WinMM.TransmitterName, MixerWrapper.GetDefaultUserWaveOut());

				MixerWrapper.SetDefaultUserWave(WinMM.TransmitterName);
				Assert.AreEqual(WinMM.TransmitterName, MixerWrapper.GetDefaultUserWaveOut());
				// Setting the default wave device to the transmitter changes only the output;
				// recording stays on device 0, the onboard audio.
				Assert.AreEqual("Speakers (Onboard Audio)", MixerWrapper.GetDefaultUserWaveIn());
			}
			finally
			{
				WinMM.SetPreferredDevice(MixerObjectType.WaveOut, waveOut);
				WinMM.SetPreferredDevice(MixerObjectType.WaveIn, waveIn);
				Registry.CurrentUser.DeleteSubKeyTree(SoundMapper, false);
			}
		}
	}
}
