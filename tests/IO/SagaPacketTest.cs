/*
 * Builds Saga frames with SagaClient.Encode and parses them back with SagaClient.Decode over a
 * shared ArrayList of received bytes. Decode takes complete, valid packets off the front of the
 * list and leaves an unfinished packet in place for the next call. A packet whose checksum fails
 * is removed and skipped.
 */
using System.Collections;
using NUnit.Framework;
using Calbelia.IO;

namespace Calbelia.StreamPoint.Tests.IO
{
	/// <summary>
	/// How Saga packets are framed on a device's Hot stream.
	/// </summary>
	[TestFixture]
	public class SagaPacketTest
	{
		[Test]
		public void FrameCarriesLengthTokenPayloadAndChecksum()
		{
			byte[] frame = SagaClient.Encode(new SagaPacket(0x39, 0x12, 0x20, 0x04));

			// Two length bytes count the payload only (3 here), then the token, the payload and a
			// checksum byte. The bytes sum to 3+0+0x39+0x12+0x20+0x04 = 114, and 114 + 0x8E (142)
			// = 256.
			CollectionAssert.AreEqual(new byte[] { 3, 0, 0x39, 0x12, 0x20, 0x04, 0x8E }, frame);
			int sum = 0;
			foreach (byte b in frame)
			{
				sum += b;
			}
			// Taken over the whole frame including the checksum, the sum is a multiple of 256.
			Assert.AreEqual(0, sum & 0xFF);
		}

		[Test]
		public void DecodeParsesTokenAndPayloadAndKeepsAnIncompletePacket()
		{
			ArrayList received = new ArrayList(SagaClient.Encode(new SagaPacket(0x40, new byte[] { 1, 2 })));
			byte[] next = SagaClient.Encode(new SagaPacket(0x23, 0x42));
			// Only the two length bytes of the second frame arrive, so it cannot be parsed yet.
			received.AddRange(new byte[] { next[0], next[1] });

			SagaPacket[] packets = SagaClient.Decode(received);

			Assert.AreEqual(1, packets.Length);
			Assert.AreEqual(0x40, packets[0].Token);
			CollectionAssert.AreEqual(new byte[] { 1, 2 }, (byte[])packets[0]);
			Assert.AreEqual(2, received.Count, "the start of the next packet waits for the rest");
		}

		[Test]
		public void PacketWithBadChecksumIsDroppedAndTheNextParsed()
		{
			byte[] bad = SagaClient.Encode(new SagaPacket(0x40, 0x07));
			// Flipping the token byte breaks the checksum while the length stays valid, so Decode
			// can still find where the next frame starts.
			bad[2] ^= 0xFF;
			ArrayList received = new ArrayList(bad);
			received.AddRange(SagaClient.Encode(new SagaPacket(0x23, 0x42)));

			SagaPacket[] packets = SagaClient.Decode(received);

			Assert.AreEqual(1, packets.Length);
			Assert.AreEqual(0x23, packets[0].Token);
			CollectionAssert.AreEqual(new byte[] { 0x42 }, (byte[])packets[0]);
			// The dropped packet's bytes are consumed too, so nothing is left in the list.
			Assert.AreEqual(0, received.Count);
		}
	}
}
