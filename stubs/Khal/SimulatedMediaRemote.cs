// Stand-in for the media remote with an LCD behind the Bluetooth receiver (part of the Khal
// host, see KhalDriver.cs). Its firmware side of the Saga protocol is simulated on its own
// state: ping, device and virtual memory capabilities, global parameters, the physical memory
// pages (written, read back, bound to virtual base addresses, validated and invalidated),
// prompts, restarts (in DFU mode when its firmware is not marked valid), the firmware update
// requests (SimulatedDfu), and the events it raises - keys pressed, page faults, battery and
// signal changes. Like its firmware, it asks for its index table (a page fault at virtual address
// 0) once its virtual memory management is enabled, and turns a key into the actions that the
// bindings of its selected menu item give it in its memory.
using System;
using System.Collections;
using System.Threading;
using Calbelia.IO;
using Calbelia.StreamPoint.IO.Atlanta;

namespace Calbelia.Stubs.Khal
{
	public class SimulatedMediaRemote : SimulatedHidDevice
	{
		public const int FirstPhysicalPage = 0x10;
		public const int PageCount = 0x40;
		public const int PageSize = 0x100;
		/// <summary>Status events carry this first byte; the second tells what changed.</summary>
		public const byte StatusEvent = 0xA0;
		public const byte BatteryChanged = 0x03;
		/// <summary>How long a restart keeps it out of reach, in milliseconds.</summary>
		public const int RebootTime = 200;

		public int BatteryLevel = 3;
		public int RssiLevel = -10;
		public bool IsCharging;
		public bool IsDocked;
		public bool NotificationsStarted;
		/// <summary>Its flash and firmware valid flag; it starts in DFU mode when the flag is off.</summary>
		public readonly SimulatedDfu Dfu = new SimulatedDfu();
		private bool m_dfuMode;
		private bool m_prompting;
		private int m_restarts;

		/// <summary>The number of restarts done (the link back after each).</summary>
		public int Restarts
		{
			get { return m_restarts; }
		}

		/// <summary>Whether a prompt is shown, waiting for a key.</summary>
		public bool IsPrompting
		{
			get { lock (this) return m_prompting; }
		}

		private byte[][] m_pages = new byte[PageCount][];
		private int[] m_virtualBase = new int[PageCount];
		private bool[] m_valid = new bool[PageCount];
		private byte[] m_globalParameters = new byte[0x20];
		/// <summary>The virtual address of the menu shown, 0 for the root menu of the index table.</summary>
		private int m_openMenu;
		private ArrayList m_received = new ArrayList();

		public SimulatedMediaRemote()
		{
			for (int i = 0; i < PageCount; i++)
			{
				m_pages[i] = new byte[PageSize];
			}
		}

		public byte GetGlobalParameter(int id)
		{
			lock (this) { return m_globalParameters[id]; }
		}

		/// <summary>
		/// The contents of a physical page, as its memory holds them.
		/// </summary>
		public byte[] GetPage(int physicalBaseAddress)
		{
			lock (this) { return (byte[])m_pages[physicalBaseAddress - FirstPhysicalPage].Clone(); }
		}

		/// <summary>
		/// A key pressed. While a prompt is shown, its code goes to the host after the KeyPressed
		/// token. Else the remote runs the actions that the first binding of the key gives in the
		/// binding list of the selected item of the menu shown: navigation on the remote itself, the
		/// other actions to the host as menu item selections. A key that no binding takes goes to
		/// the host as a one-byte event.
		/// </summary>
		public void PressKey(byte keyCode)
		{
			if (m_prompting)
			{
				SendPacket(new SagaPacket((byte)SagaToken.SendEventWord, (byte)SendEventToken.KeyPressed, keyCode));
				return;
			}
			int menu = m_openMenu != 0 ? m_openMenu : ReadPointer(0);
			int item = menu <= 0 ? -1 : ReadPointer(menu + 4);
			int binding = item <= 0 ? -1 : ReadPointer(item + (IsSubmenu(item) ? 20 : 16));
			for (; binding > 0; binding = ReadPointer(binding + 1))
			{
				byte[] data = Read(binding, 4 + PageSize);
				if (data == null || data[0] != keyCode)
				{
					continue;
				}
				for (int i = 4; i < data.Length && data[i] != 0; i++)
				{
					RunAction(data[i], menu, item);
				}
				return;
			}
			SendPacket(new SagaPacket((byte)SagaToken.SendEventByte, keyCode));
		}

		/// <summary>
		/// Opens the selected item's menu when its items are in memory (else the host is asked to
		/// build them), or goes back to the parent menu; any other action is the host's.
		/// </summary>
		private void RunAction(byte action, int menu, int item)
		{
			switch ((SendEventToken)action)
			{
				case SendEventToken.OpenSelected:
					if (!IsSubmenu(item))
					{
						return;
					}
					if (ReadPointer(item + 4) > 0)
					{
						m_openMenu = item;
						return;
					}
					SendPacket(new SagaPacket((byte)SagaToken.SendEventVariable, new byte[] { (byte)SendEventToken.OpenSelectedFailed, (byte)(item >> 16), (byte)(item >> 8), (byte)item }));
					return;
				case SendEventToken.OpenParent:
					int parent = ReadPointer(menu + 1);
					if (parent > 0)
					{
						m_openMenu = parent;
					}
					return;
				default:
					SelectMenuItem(action, item);
					return;
			}
		}

		/// <summary>
		/// Whether the item at a virtual address is a submenu (header 1; a leaf's is 2).
		/// </summary>
		private bool IsSubmenu(int item)
		{
			byte[] header = Read(item, 1);
			return header != null && header[0] == 1;
		}

		/// <summary>
		/// The three-byte pointer at a virtual address; -1 when its page does not come.
		/// </summary>
		private int ReadPointer(int virtualAddress)
		{
			byte[] data = Read(virtualAddress, 3);
			return data == null ? -1 : data[0] << 16 | data[1] << 8 | data[2];
		}

		/// <summary>
		/// Bytes from a virtual address to the end of its page at most. A page that no valid page
		/// holds is asked for with a page fault and waited for a moment; null when it does not come.
		/// </summary>
		private byte[] Read(int virtualAddress, int length)
		{
			for (int wait = 0; wait < 40; wait++)
			{
				lock (this)
				{
					for (int page = 0; page < PageCount; page++)
					{
						if (m_valid[page] && m_virtualBase[page] == virtualAddress >> 8)
						{
							int offset = virtualAddress & 0xFF;
							byte[] data = new byte[Math.Min(length, PageSize - offset)];
							Array.Copy(m_pages[page], offset, data, 0, data.Length);
							return data;
						}
					}
				}
				if (wait == 0)
				{
					RaisePageFault(virtualAddress);
				}
				Thread.Sleep(50);
			}
			return null;
		}

		/// <summary>
		/// The remote needs a virtual address that no valid page holds.
		/// </summary>
		public void RaisePageFault(int virtualAddress)
		{
			SendPacket(new SagaPacket((byte)SagaToken.PageFault, (byte)(virtualAddress >> 16), (byte)(virtualAddress >> 8), (byte)virtualAddress));
		}

		/// <summary>
		/// A menu item chosen with a key that its bindings turn into an action for the host: the
		/// action code and the item's virtual address go to the host.
		/// </summary>
		public void SelectMenuItem(byte actionCode, int virtualAddress)
		{
			SendPacket(new SagaPacket((byte)SagaToken.SendEventVariable, new byte[] { (byte)SendEventToken.MenuItemSelected, actionCode, (byte)(virtualAddress >> 16), (byte)(virtualAddress >> 8), (byte)virtualAddress }));
		}

		public void SetBatteryLevel(int level)
		{
			lock (this) { BatteryLevel = level; }
			SendPacket(new SagaPacket((byte)SagaToken.SendEventWord, StatusEvent, BatteryChanged));
		}

		public void SetRssiLevel(int level)
		{
			lock (this) { RssiLevel = level; }
			SendPacket(new SagaPacket((byte)SagaToken.SendEventWord, StatusEvent, BatteryChanged));
		}

		public override void HotReceive(byte[] data)
		{
			SagaPacket[] packets;
			lock (m_received)
			{
				m_received.AddRange(data);
				packets = SagaClient.Decode(m_received);
			}
			foreach (SagaPacket packet in packets)
			{
				SagaPacket answer;
				lock (this)
				{
					answer = Execute(packet);
				}
				if (answer != null)
				{
					SendPacket(answer);
				}
				if (packet.Token == (byte)SagaToken.StartNotifications && !m_dfuMode)
				{
					// Its page map starts afresh: no valid page holds the index table.
					RaisePageFault(0);
				}
			}
		}

		/// <summary>
		/// Carries out a request; returns the answer, or null when none is due.
		/// </summary>
		private SagaPacket Execute(SagaPacket packet)
		{
			byte[] p = (byte[])packet;
			switch ((SagaToken)packet.Token)
			{
				case SagaToken.Ping:
					return Reply(p);
				case SagaToken.GetDeviceCapabilities:
					return Reply(DeviceCapabilities());
				case SagaToken.GetVmCapabilities:
					return Reply(new byte[] { 1, 0, 0x01, 0x00, FirstPhysicalPage, 0, PageCount, 0, 1, 1, PageSize >> 8, PageSize & 0xFF });
				case SagaToken.GetGlobalParameter:
					return Reply(new byte[] { m_globalParameters[p[0]] });
				case SagaToken.SetGlobalParameter:
					m_globalParameters[p[0]] = p[1];
					return null;
				case SagaToken.StartNotifications:
					NotificationsStarted = true;
					Array.Clear(m_valid, 0, m_valid.Length);
					m_openMenu = 0;
					return new SagaPacket((byte)SagaToken.StartNotifications);
				case SagaToken.Restart:
					NotificationsStarted = false;
					// It reboots, in DFU mode if its firmware is not marked valid, else running the
					// firmware in its flash: the link drops and comes back.
					m_dfuMode = !Dfu.FwValid;
					if (!m_dfuMode && Dfu.FirmwareVersion != null)
					{
						FirmwareVersion = Dfu.FirmwareVersion;
					}
					m_prompting = false;
					ThreadPool.QueueUserWorkItem(delegate
					{
						KhalDriver.Detach(this);
						Thread.Sleep(RebootTime);
						KhalDriver.Attach(this);
						Interlocked.Increment(ref m_restarts);
					});
					return null;
				case SagaToken.Prompt:
					m_prompting = p.Length > 0 && p[0] > 0;
					return null;
				case SagaToken.DfuCommand:
					return Dfu.Answer(packet);
				case SagaToken.InvalidateAllPhysicalPages:
					Array.Clear(m_valid, 0, m_valid.Length);
					return null;
				case SagaToken.InvalidatePhysicalPage:
					return Page(p[0]) < 0 ? Error(packet) : Set(m_valid, Page(p[0]), false);
				case SagaToken.ValidatePhysicalPage:
				{
					int page = Page(p[0]);
					if (page < 0)
					{
						return Error(packet);
					}
					m_virtualBase[page] = p[1] << 8 | p[2];
					return Set(m_valid, page, true);
				}
				case SagaToken.GetVirtualBaseAddress:
				{
					int page = Page(p[0]);
					return page < 0 ? Error(packet) : Reply(new byte[] { (byte)(m_virtualBase[page] >> 8), (byte)m_virtualBase[page], (byte)(m_valid[page] ? 1 : 0) });
				}
				case SagaToken.GetPhysicalBaseAddress:
				{
					int virtualBase = p[0] << 8 | p[1];
					for (int page = 0; page < PageCount; page++)
					{
						if (m_valid[page] && m_virtualBase[page] == virtualBase)
						{
							return Reply(new byte[] { (byte)(FirstPhysicalPage + page), 1 });
						}
					}
					return Reply(new byte[] { 0, 0 });
				}
				case SagaToken.WriteByte:
					if (Page(p[0]) < 0)
					{
						return Error(packet);
					}
					m_pages[Page(p[0])][p[1]] = p[2];
					return null;
				case SagaToken.WriteData:
				{
					int page = Page(p[0]);
					if (page < 0 || p[1] + p.Length - 2 > PageSize)
					{
						return Error(packet);
					}
					Array.Copy(p, 2, m_pages[page], p[1], p.Length - 2);
					return null;
				}
				case SagaToken.ReadData:
				{
					int page = Page(p[0]);
					int length = p[2] + 1;
					if (page < 0 || p[1] + length > PageSize)
					{
						return Error(packet);
					}
					byte[] data = new byte[length];
					Array.Copy(m_pages[page], p[1], data, 0, length);
					return Reply(data);
				}
				case SagaToken.SendEventVariable:
					if (p[0] == (byte)SendEventToken.OpenItem)
					{
						m_openMenu = p[1] << 16 | p[2] << 8 | p[3];
					}
					return null;
				default:
					// Drawing, prompts and the like change only what the LCD shows.
					return null;
			}
		}

		private byte[] DeviceCapabilities()
		{
			ArrayList payload = new ArrayList();
			payload.Add((byte)1);
			payload.Add((byte)0);
			payload.AddRange(System.Text.Encoding.ASCII.GetBytes("Atlanta"));
			payload.Add((byte)0);
			payload.AddRange(new byte[] { 0, 128, 0, 64, 1 });
			payload.Add((byte)BatteryLevel);
			payload.Add((byte)(IsCharging ? 1 : 0));
			payload.Add((byte)(IsDocked ? 1 : 0));
			payload.Add((byte)(sbyte)RssiLevel);
			payload.Add((byte)FirmwareVersion.Major);
			payload.Add((byte)FirmwareVersion.Minor);
			payload.Add((byte)(FirmwareVersion.Build >> 8));
			payload.Add((byte)FirmwareVersion.Build);
			payload.Add((byte)1);
			payload.Add((byte)(m_dfuMode ? 1 : 0));
			payload.Add((byte)Dfu.DfuVersion);
			return (byte[])payload.ToArray(typeof(byte));
		}

		private static int Page(byte physicalBaseAddress)
		{
			int page = physicalBaseAddress - FirstPhysicalPage;
			return page >= 0 && page < PageCount ? page : -1;
		}

		private static SagaPacket Set(bool[] flags, int index, bool value)
		{
			flags[index] = value;
			return null;
		}

		private static SagaPacket Reply(byte[] payload)
		{
			return new SagaPacket((byte)SagaToken.Reply, payload);
		}

		/// <summary>
		/// A request it cannot carry out: the token of the request comes back in an error.
		/// </summary>
		private static SagaPacket Error(SagaPacket packet)
		{
			return new SagaPacket((byte)SagaToken.ErrorNotification, packet.Token);
		}

		private void SendPacket(SagaPacket packet)
		{
			Notify(Channel.Hot, SagaClient.Encode(packet));
		}
	}
}
