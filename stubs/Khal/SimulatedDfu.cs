// Stand-in for the firmware update side of the media remote (part of the simulated remote behind
// the HID++ receiver driver stand-in): its flash, by bank and address, and its firmware valid
// flag. It answers the DFU requests (Saga token DfuCommand: chip erase, block write, block read,
// set valid flag) from that state, framed and checksummed as the remote frames them.
using System;
using System.Collections;
using Calbelia.IO;
using Calbelia.StreamPoint.IO.Atlanta;

namespace Calbelia.Stubs.Khal
{
	public class SimulatedDfu
	{
		private const byte Erased = 0xFF;

		private Hashtable m_flash = new Hashtable();
		private bool m_fwValid = true;
		private int m_dfuVersion = 1;

		/// <summary>Whether the firmware is marked valid; when not, the remote starts in DFU mode.</summary>
		public bool FwValid
		{
			get { lock (this) return m_fwValid; }
			set { lock (this) m_fwValid = value; }
		}

		public int DfuVersion
		{
			get { return m_dfuVersion; }
			set { m_dfuVersion = value; }
		}

		/// <summary>The number of bytes written since the last chip erase.</summary>
		public int WrittenCount
		{
			get { lock (this) return m_flash.Count; }
		}

		/// <summary>Reads the flash; bytes never written since the last erase read 0xFF.</summary>
		public byte[] Read(byte bank, int address, int length)
		{
			lock (this)
			{
				byte[] data = new byte[length];
				for (int i = 0; i < length; i++)
				{
					object value = m_flash[Key(bank, address + i)];
					data[i] = value == null ? Erased : (byte) value;
				}
				return data;
			}
		}

		/// <summary>
		/// The version of the firmware in its flash: bank 1 from address 0 holds its major, minor,
		/// build high and low bytes; null while they are erased.
		/// </summary>
		public Version FirmwareVersion
		{
			get
			{
				byte[] version = Read(1, 0, 4);
				return Array.TrueForAll(version, delegate(byte b) { return b == Erased; }) ? null : new Version(version[0], version[1], version[2] << 8 | version[3]);
			}
		}

		/// <summary>The answer to a DFU request (token DfuCommand), NotHandled for an unknown op code.</summary>
		public SagaPacket Answer(SagaPacket request)
		{
			byte[] packet = (byte[]) request;
			try
			{
				DfuSagaRequest.CheckResponseValid(request);
			}
			catch (Exception)
			{
				return new SagaPacket((byte) RequestResponseCommand.NotHandled, packet[0]);
			}
			byte[] data = new byte[packet.Length - 5];
			Array.Copy(packet, 5, data, 0, data.Length);

			lock (this)
			{
				switch ((ExtendedCommand) packet[0])
				{
					case ExtendedCommand.ChipEraseRequest:
						m_flash.Clear();
						return Response(ExtendedCommand.ChipEraseResponse, new byte[] { 1 });

					case ExtendedCommand.DfuWriteBlockRequest:
						int length = data[3];
						for (int i = 0; i < length; i++)
						{
							m_flash[Key(data[0], (data[1] << 8) + data[2] + i)] = data[4 + i];
						}
						return Response(ExtendedCommand.DfuWriteBlockResponse, new byte[] { 1 });

					case ExtendedCommand.DfuReadBlockRequest:
						byte[] block = Read(data[0], (data[1] << 8) + data[2], data[3]);
						byte[] answer = new byte[4 + block.Length];
						Array.Copy(data, 0, answer, 0, 4);
						block.CopyTo(answer, 4);
						return Response(ExtendedCommand.DfuReadBlockResponse, answer);

					case ExtendedCommand.SetFwValidFlagRequest:
						m_fwValid = data[0] == 1;
						return Response(ExtendedCommand.SetFwValidFlagResponse, new byte[] { 1 });

					default:
						return new SagaPacket((byte) RequestResponseCommand.NotHandled, packet[0]);
				}
			}
		}

		private static int Key(byte bank, int address)
		{
			return (bank << 16) | (address & 0xFFFF);
		}

		/// <summary>Op code, checksum (MSB, LSB), data length (MSB, LSB), data; as DfuSagaRequest checks it.</summary>
		private static SagaPacket Response(ExtendedCommand opCode, byte[] data)
		{
			byte token = (byte) RequestResponseCommand.SagaResponse;
			byte[] payload = new byte[5 + data.Length];
			payload[0] = (byte) opCode;
			payload[3] = (byte) (data.Length >> 8);
			payload[4] = (byte) data.Length;
			data.CopyTo(payload, 5);

			int checksum = token + payload[0];
			for (int i = 3; i < payload.Length; i++)
			{
				checksum += payload[i];
				checksum = checksum & (0xFFFF + ((checksum & 0x10000) >> 16));
			}
			payload[1] = (byte) (checksum >> 8);
			payload[2] = (byte) checksum;
			return new SagaPacket(token, payload);
		}
	}
}
