/*
 * Builds the monitor's menu bar of Devices, Sources and Tools, whose fixed items each open a form
 * on the StreamPoint instance. The Remotes and Data providers submenus are rebuilt at every popup,
 * from the device manager's current devices and from the instance's sources, so devices and
 * providers that appear later are listed. The nested RemoteMenu and DataProviderMenuItem objects
 * hold the remote or provider that a generated item stands for, and open its form through
 * MainForm.Open.
 */
using System;
using System.Windows.Forms;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Monitor.CustomUI;
using Calbelia.StreamPoint.Monitor.Device;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// The monitor's main window: its menus open each of the monitor's forms, on the remotes the
	/// device manager holds and on the sources of the StreamPoint instance.
	/// </summary>
	public class MainForm : FormBase
	{
		private MenuItem m_remotesMenu;
		private MenuItem m_dataProvidersMenu;

		public MainForm(IStreamPoint streamPoint) : base(streamPoint)
		{
			Text = "StreamPoint Monitor";
			// With a client height of zero, the window shows only its caption and menu bar.
			ClientSize = new System.Drawing.Size(400, 0);

			m_remotesMenu = new MenuItem("&Remotes");
			m_remotesMenu.Popup += new EventHandler(OnRemotesPopup);
			// Without a child, the item would be a plain command that never raises Popup; the
			// placeholder keeps it a submenu until the first popup replaces it.
			m_remotesMenu.MenuItems.Add("(none)");
			MenuItem devices = new MenuItem("&Devices", new MenuItem[] {
				new MenuItem("&Devices...", new EventHandler(OnDevices)),
				m_remotesMenu });

			m_dataProvidersMenu = new MenuItem("&Data providers");
			m_dataProvidersMenu.Popup += new EventHandler(OnDataProvidersPopup);
			m_dataProvidersMenu.MenuItems.Add("(none)");
			MenuItem sources = new MenuItem("&Sources", new MenuItem[] {
				new MenuItem("Music &players...", new EventHandler(OnMusicPlayers)),
				new MenuItem("Music &libraries...", new EventHandler(OnMusicLibraries)),
				m_dataProvidersMenu });

			MenuItem tools = new MenuItem("&Tools", new MenuItem[] {
				new MenuItem("&Component testing...", new EventHandler(OnComponentTesting)),
				new MenuItem("&Power management simulation...", new EventHandler(OnPowerManagement)),
				new MenuItem("&Shut down simulation...", new EventHandler(OnShutDown)) });

			Menu = new MainMenu(new MenuItem[] { devices, sources, tools });
		}

		private Calbelia.StreamPoint.Source.Music.Engine.Component MusicComponent
		{
			// The as cast gives null when the source under "Music" is of another type, and the
			// music forms then receive null.
			get { return m_streamPoint.Sources["Music"] as Calbelia.StreamPoint.Source.Music.Engine.Component; }
		}

		private void Open(Form form)
		{
			// Show is modeless, so several forms can be open at once and the main window stays
			// usable.
			form.Show();
		}

		private void OnDevices(object sender, EventArgs e)
		{
			Open(new DevicesForm(m_streamPoint));
		}

		/// <summary>
		/// One submenu a remote that has its device object (the client layer of the remote).
		/// </summary>
		private void OnRemotesPopup(object sender, EventArgs e)
		{
			// Rebuilt at each popup, so the list follows the devices present now.
			m_remotesMenu.MenuItems.Clear();
			foreach (IO.IDevice device in StreamPointEngine.Instance.DeviceManager.Devices)
			{
				IO.IAtlantaMediaRemote remote = device as IO.IAtlantaMediaRemote;
				// Only remotes whose client layer is an IMediaRemoteDevice get a submenu, since
				// LcdTuningForm casts the device to that interface.
				if (remote == null || !(remote.ClientLayer is IMediaRemoteDevice))
					continue;
				// Each remote gets its own RemoteMenu, so the four handlers below know which
				// remote they act on.
				RemoteMenu menu = new RemoteMenu(this, remote);
				m_remotesMenu.MenuItems.Add(device.FriendlyName, new MenuItem[] {
					new MenuItem("&Memory map...", new EventHandler(menu.OnMemoryMap)),
					new MenuItem("&LCD tuning...", new EventHandler(menu.OnLcdTuning)),
					new MenuItem("&Prompt builder...", new EventHandler(menu.OnPromptBuilder)),
					new MenuItem("&Transfer stats...", new EventHandler(menu.OnTransferStats)) });
			}
			// The placeholder comes back when no remote qualifies, so the submenu keeps a child
			// and still raises Popup next time.
			if (m_remotesMenu.MenuItems.Count == 0)
				m_remotesMenu.MenuItems.Add("(none)");
		}

		private class RemoteMenu
		{
			private MainForm m_form;
			private IO.IAtlantaMediaRemote m_remote;

			public RemoteMenu(MainForm form, IO.IAtlantaMediaRemote remote)
			{
				m_form = form;
				m_remote = remote;
			}

			private Calbelia.StreamPoint.Device.Core.IDevice Device
			{
				get { return (Calbelia.StreamPoint.Device.Core.IDevice)m_remote.ClientLayer; }
			}

			public void OnMemoryMap(object sender, EventArgs e)
			{
				m_form.Open(new MemoryMapForm(m_form.m_streamPoint, Device));
			}

			public void OnLcdTuning(object sender, EventArgs e)
			{
				m_form.Open(new LcdTuningForm(m_form.m_streamPoint, Device));
			}

			public void OnPromptBuilder(object sender, EventArgs e)
			{
				// The prompt builder and transfer stats take the remote itself, while the memory
				// map and LCD tuning take its client layer.
				m_form.Open(new PromptBuilderForm(m_form.m_streamPoint, m_remote));
			}

			public void OnTransferStats(object sender, EventArgs e)
			{
				m_form.Open(new TransferStatsForm(m_form.m_streamPoint, m_remote));
			}
		}

		private void OnMusicPlayers(object sender, EventArgs e)
		{
			Open(new MusicPlayersForm(m_streamPoint, MusicComponent));
		}

		private void OnMusicLibraries(object sender, EventArgs e)
		{
			Open(new MusicLibrariesForm(m_streamPoint, MusicComponent));
		}

		/// <summary>
		/// One submenu a source, one item each of its data providers.
		/// </summary>
		private void OnDataProvidersPopup(object sender, EventArgs e)
		{
			// Rebuilt at each popup from the sources present now.
			m_dataProvidersMenu.MenuItems.Clear();
			foreach (string key in m_streamPoint.Sources.Keys)
			{
				// A source with no data providers ends up as an item with no children.
				MenuItem sourceMenu = m_dataProvidersMenu.MenuItems.Add(key);
				foreach (IDataProvider dataProvider in m_streamPoint.Sources[key].DataProviders)
					sourceMenu.MenuItems.Add(new DataProviderMenuItem(this, dataProvider));
			}
			if (m_dataProvidersMenu.MenuItems.Count == 0)
				m_dataProvidersMenu.MenuItems.Add("(none)");
		}

		private class DataProviderMenuItem : MenuItem
		{
			private MainForm m_form;
			private IDataProvider m_dataProvider;

			public DataProviderMenuItem(MainForm form, IDataProvider dataProvider)
				: base(dataProvider.GetType().Name + "...")
			{
				m_form = form;
				m_dataProvider = dataProvider;
			}

			protected override void OnClick(EventArgs e)
			{
				// Each click opens a new form for the provider this item holds.
				m_form.Open(new DataProviderForm(m_form.m_streamPoint, m_dataProvider));
			}
		}

		private void OnComponentTesting(object sender, EventArgs e)
		{
			Open(new ComponentTestingForm(m_streamPoint));
		}

		private void OnPowerManagement(object sender, EventArgs e)
		{
			Open(new PowerManagementSimulation(m_streamPoint));
		}

		private void OnShutDown(object sender, EventArgs e)
		{
			Open(new ShutDownSimulation(m_streamPoint));
		}
	}
}
