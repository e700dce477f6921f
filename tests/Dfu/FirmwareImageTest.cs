/*
 * Corrupts one line's checksum in a copy of the firmware image, writes it to a temporary file and
 * expects loading it to throw FirmwareImageException.
 */
using System;
using System.IO;
using Calbelia.StreamPoint.Dfu;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Dfu.Tests
{
	[TestFixture]
	public class FirmwareImageTest
	{
		[Test]
		public void LineWithBadChecksumFailsTheLoad()
		{
			string[] lines = File.ReadAllLines(Path.Combine(TestContext.CurrentContext.TestDirectory, "Atlanta_60_2_0.hex"));
			string line = lines[2];
			byte checksum = Convert.ToByte(line.Substring(line.Length - 2), 16);
			// The last two hex digits are the checksum; adding one wraps within a byte, so FF
			// becomes 00.
			lines[2] = line.Substring(0, line.Length - 2) + ((byte) (checksum + 1)).ToString("X2");

			string path = Path.Combine(Path.GetTempPath(), "Corrupt_60_9_0.hex");
			File.WriteAllLines(path, lines);
			try
			{
				Assert.Throws<FirmwareImageException>(delegate { new AtlantaFirmwareImage(path); });
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
