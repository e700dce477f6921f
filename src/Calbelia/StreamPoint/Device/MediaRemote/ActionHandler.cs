/*
 * Turns event packets from the media remote device into actions on the PC. The constructor turns
 * the configured command tables into maps keyed by action code and subscribes OnEventReceived,
 * which dispatches each packet by its first byte. A menu-item selection resolves a 24-bit virtual
 * address to a menu through GetMenu, then runs either a routed command with a query or a direct
 * command on the item's handle. A failed open builds the menu's children, flushes dirty pages, and
 * then opens the menu or notifies the user. Both paths hold the remote's SyncRoot and take the
 * physical memory manager lock inside it for lookups.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Threading;

using Calbelia.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.Menu;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region ActionHandler

	internal sealed class ActionHandler : Disposable
	{
		#region Private fields

		[NonSerialized]
		static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Read once in the constructor and set on the event thread before menus are built or
		/// notifications are created, so that resources are localized.
		/// </summary>
		CultureInfo uiCulture;
		Component mediaRemote;
		IAtlantaMediaRemote device;
		IVirtualMemoryManagement virtualMemoryManager;
		/// <summary>
		/// Maps an action code byte to a routed command id. It is the inverse of the
		/// "RoutedCommands" setting.
		/// </summary>
		Hashtable routedCommands;
		/// <summary>
		/// Maps an action code byte to a direct command id. It is built from "DirectCommands".
		/// </summary>
		Hashtable directCommands;
		ICommandManager commandManager;

		#endregion

		#region Private properties

		private IPhysicalMemoryManagement PhysicalMemoryManager
		{
			get
			{
				return this.virtualMemoryManager.PhysicalMemory;
			}
		}

		#endregion

		#region Constructors

		private ActionHandler()
		{
		}

		public ActionHandler(Component mediaRemote,
							 IAtlantaMediaRemote device,
							 IVirtualMemoryManagement virtualMemoryManager,
							 ICommandManager commandManager)
		{
			this.uiCulture = new CultureInfo(RegistryHelper.GetCurrentCultureValue());
			this.mediaRemote = mediaRemote;
			this.device = device;
			this.virtualMemoryManager = virtualMemoryManager;

			EventReceiver eventReceiver = EventReceiver.Get(this.device);
			// Only events with id 23 reach OnEventReceived.
			eventReceiver.AddEvent(23, new EventHandler(this.OnEventReceived));

			System.Diagnostics.Debug.Assert(this.mediaRemote.Dictionaries["RoutedCommands"] is Hashtable);

			Hashtable routedCommandsSetting = this.mediaRemote.Dictionaries["RoutedCommands"] as Hashtable;

			this.routedCommands = new Hashtable(routedCommandsSetting.Count);

			foreach (string key in routedCommandsSetting.Keys)
			{
				string actionCode = routedCommandsSetting[key] as string;
				// The setting holds hex strings, so "1A" becomes key 26. A string that is not hex
				// or exceeds FF makes Convert.ToByte throw, and a code that occurs twice makes
				// Hashtable.Add throw.
				this.routedCommands.Add(Convert.ToByte(actionCode, 16), key);
			}

			Hashtable directCommandsSetting = this.mediaRemote.Dictionaries["DirectCommands"] as Hashtable;

			this.directCommands = new Hashtable(directCommandsSetting.Count);

			foreach (string key in directCommandsSetting.Keys)
			{
				string actionCode = directCommandsSetting[key] as string;
				this.directCommands.Add(Convert.ToByte(actionCode, 16), key);
			}

			this.commandManager = commandManager;
		}

		#endregion

		#region Disposable implementation

		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry(disposing);

			if (disposing)
			{
				EventReceiver.Close(this);
			}
		}

		#endregion

		#region Private methods

		private void OnEventReceived(object sender, EventArgs args)
		{
			// Reports the time since the previous event restarted this timer, then restarts it for
			// the current event.
			Log.ShowTimer("EndToEnd");
			Log.StartTimer("EndToEnd");

			// Byte 0 is the token. A selection carries the action code in byte 1 and the item
			// address in bytes 2–4, and a failed open carries the menu address in bytes 1–3.
			Byte[] packet = (byte[]) ((args as EventReceivedArgs).Packet);

			switch ((SendEventToken) packet[0])
			{
				case SendEventToken.MenuItemSelected:
					byte actionCode = packet[1];
					// Since + binds tighter than <<, this reads the bytes big-endian. For example,
					// 01 02 03 gives ((0x01<<8)+0x02)<<8 plus 0x03, which is 0x010203.
					int menuItemVirtualAddress = ((packet[2] << 8) + packet[3] << 8) + packet[4];

					this.ProcessCommandToPc(actionCode, menuItemVirtualAddress);
					break;

				case SendEventToken.OpenSelectedFailed:
					int menuVirtualAddress = ((packet[1] << 8) + packet[2] << 8) + packet[3];

					this.mediaRemote.ShowWaitingScreen();

					this.ProcessOpenSelectedFailed(menuVirtualAddress);

					this.mediaRemote.HideWaitingScreen();
					break;
			}
		}

		private void ProcessCommandToPc(byte actionCode, int menuItemVirtualAddress)
		{
			// Locks are always taken in this order, SyncRoot first and the physical memory manager
			// second, in both handlers.
			lock (this.mediaRemote.SyncRoot)
			{
				// 1. Retrieve the item
				IMenuBase menu = null;
				lock (this.PhysicalMemoryManager)
				{
					menu = this.GetMenu(menuItemVirtualAddress);
				}

				if (menu == null)
				{
					Log.Warning("Could not find a menu item corresponding to virtual address 0x{0:X06}", menuItemVirtualAddress);
					return;
				}

				IMenuItem currentItem = menu as IMenuItem;
				
				// 2. Verify if the item has an associated command

				// 2.1 Verify if there is a routed command
				if (this.routedCommands.ContainsKey(actionCode))
				{
					// If a code appears in both tables, the routed command wins.
					TreateRoutedCommand(currentItem, this.routedCommands[actionCode] as string, actionCode);
				}
				// 2.2 Otherwise use the direct command
				else
				{
					TreateDirectCommand(currentItem, this.directCommands[actionCode] as string);
				}
			}
		}

		private void ProcessOpenSelectedFailed(int menuVirtualAddress)
		{
			lock (this.mediaRemote.SyncRoot)
			{
				// 1. Retrieve the menu
                IMenuBase menu = null;
                lock (this.PhysicalMemoryManager)
                {
                    menu = this.GetMenu(menuVirtualAddress);
                }

				if (menu == null)
				{
					Log.Warning("Could not find a menu corresponding to virtual address 0x{0:X06}", menuVirtualAddress);
					return;
				}

				MenuComponentTag tag = menu.Tag as MenuComponentTag;
				
				// A leaf menu has no children on the device yet, so they are built one level deep
				// with the builder named by the node's "@builder" variable.
				if (! menu.IsParent)
				{
					Thread.CurrentThread.CurrentUICulture = uiCulture;

					// 2.1. Build the menu
					string builderId = tag.Node.GetVariable("@builder", String.Empty);
                    (this.mediaRemote.MemoryBuilders[builderId] as MenuMemoryBuilder).BuildForward(menu, 1, false);

					// 2.2. Verify if the menu has been built
					if (! tag.ChildrenAreBuilt)
					{
						// If the build produced nothing, the handler stops here, so neither the
						// check mark nor the open happens.
						return;
					}

					// 2.3. Flush the dirty pages to the device
                    lock (this.PhysicalMemoryManager)
                    {
                        // Pushes the pages changed by the build, so the device can see the new
                        // children.
                        this.PhysicalMemoryManager.InvalidateDirtyPages();
                    }
				}

				this.mediaRemote.SetSettingCheckMark(tag.Id);

				// IsParent is read again after the build, so a menu that gained children here is
				// opened.
				if (menu.IsParent)
				{
					this.mediaRemote.Open(menu);
				}
				else
				{
					// If the radio list is still childless after its build, it has no stations.
					if (tag.Id == "AllRadio")
					{
						Thread.CurrentThread.CurrentUICulture = uiCulture;

						// 2.4. Notify the user, if the station list is empty
						IPromptBox notification = mediaRemote.CreateNotification(Resources.InternetRadio, Resources.NoStations, true);
						notification.Show();
					}
				}
			}
		}

		private void TreateRoutedCommand(IMenuItem currentMenuItem, string commandId, byte actionCode)
		{
			// 2.1.1 Retrieve a potential query
			Query query = (currentMenuItem.Tag as MenuComponentTag).Query;

			// The query falls back from the item's tag to its parent's tag, and then to an empty
			// Query, so Execute always receives one.
			if (query == null)
			{
				IMenuBase parent = currentMenuItem.Parent;
				query = (parent.Tag as MenuComponentTag).Query;
			}

			if (query == null)
			{
				query = new Query();
			}

			// 2.1.2 Retrieve a potential sort order
			foreach (IBinding binding in (currentMenuItem.Tag as MenuComponentTag).Bindings)
			{
				foreach (IAction action in binding.Actions)
				{
					// Only actions whose first parameter equals the pressed code change the sort,
					// and a later match overwrites an earlier one.
					if (action.Parameters.Length > 0 &&
						action.Parameters[0] == actionCode)
					{
						// Apply sort order to query
						if (query != null && action.Sequence.Length != 0)
						{
							// The sequence "None" clears the sort, while an empty sequence leaves
							// it unchanged.
							query.Sort = (action.Sequence == "None") ?
										  string.Empty :
										  action.Sequence;
						}
					}
				}
			}

			// 2.1.3 Execute the associated command with the query
			IRoutedCommand routedCommand = this.commandManager.GetRoutedCommand(commandId);
            Log.Info(String.Format("Execute routed command: {0}, query: {1}", routedCommand.ToString(), query));
			routedCommand.Execute(query);
		}

		private void TreateDirectCommand(IMenuItem currentMenuItem, string commandId)
		{
			IHandle itemHandle = (currentMenuItem.Tag as MenuComponentTag).Handle;

			if (itemHandle is IKeyedHandle)
			{
				// A keyed handle also receives the item's index among the keyed siblings.
				int position = RetrieveKeyedItemPosition(currentMenuItem, itemHandle as IKeyedHandle);

				Log.Info(string.Format("Execute direct command: {0}", commandId));
				itemHandle.Process(commandId, this.commandManager, position);
			}
			else
			{
				Log.Info(string.Format("Execute direct command: {0}", commandId));
				itemHandle.Process(commandId, this.commandManager);
			}
		}

		private int RetrieveKeyedItemPosition(IMenuItem currentMenuItem, IKeyedHandle itemHandle)
		{
			// Counts the siblings with keyed handles that come before the item's own handle. For
			// example, with siblings [keyed A, plain, keyed B], B gives 1. If the handle is not
			// found, the result is the count of all keyed siblings.
			int keyedItemIndex = 0;

			IMenuBase parent = currentMenuItem.Parent;
			
			foreach (IMenuItem item in parent.Items)
			{
				IHandle currentHandle = ((item as IMenuBase).Tag as MenuComponentTag).Handle;
				
				if (currentHandle != null &&
					currentHandle is IKeyedHandle)
				{
					// This compares references, not key values.
					if (currentHandle == itemHandle as IKeyedHandle)
					{
						break;
					}

					keyedItemIndex++;
				}
			}

			return keyedItemIndex;
		}

		private IMenuBase GetMenu(int virtualAddress)
		{
			Log.MethodEntry(string.Format("0x{0:X06}", virtualAddress));

			// The upper 16 bits select the page and the low byte is the offset inside it. For
			// example, 0x010203 gives page 0x0102 and offset 0x03.
			int virtualBaseAddress = virtualAddress >> 8;

			IMemoryPage page = this.PhysicalMemoryManager.Pages.GetFromVirtualBaseAddress(virtualBaseAddress);

			if (page == null)
			{
                Log.Info("Page of virtual base address {0} does not exist in physical memory.", string.Format("0x{0:X04}", virtualBaseAddress));
				// A page that is not resident is requested from the virtual memory manager, and if
				// that also fails the result is null.
				page = this.virtualMemoryManager.GetPage(virtualBaseAddress);

				if (page == null)
				{
					Log.MethodExit(null);
					return null;
				}
			}

			IMemoryBlock block = page.MemoryBlocks.GetFromOffset(virtualAddress & 0xff);

			if (block == null)
			{
				Log.Info("Block of virtual address 0x{0:X06} does not exist.", virtualAddress);
				Log.MethodExit(null);
				return null;
			}

			// Any other kind of block at that offset yields null, so callers only need to check
			// for null.
			if (! (block is IMenuMemoryObject))
			{
				Log.Info("Block of virtual address 0x{0:X06} does not correspond to a menu memory object.", virtualAddress);
				Log.MethodExit(null);
				return null;
			}

			IMenuBase menu = (block as IMenuMemoryObject).MenuComponent;

			Log.MethodExit(menu);

			return menu;
		}

		#endregion
	}

	#endregion
}
