using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Source.Music.Engine;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Engine.Tests
{
	/// <summary>
	/// Streampoint.exe as a person starts it: the first start publishes the engine and asks for the
	/// setup wizard until StreamPoint is configured; a second start hands its command line to it,
	/// whose options open the windows they name (-x closes the running engine). A system tray runs
	/// on the display, as for a person, so that the tray icon is shown and painted.
	/// </summary>
	[TestFixture]
	public class StartTest
	{
		private Process m_tray;

		[OneTimeSetUp]
		public void StartTray()
		{
			m_tray = Process.Start(new ProcessStartInfo("trayer", "--edge top --align right") { UseShellExecute = false });
			Thread.Sleep(1000);
		}

		[OneTimeTearDown]
		public void StopTray()
		{
			if (!m_tray.HasExited)
				m_tray.Kill();
		}

		private static Process Start(params string[] args)
		{
			// The runtime that runs the tests (mono) runs the program too.
			ProcessStartInfo info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
				"\"" + Path.Combine(TestContext.CurrentContext.TestDirectory, "Streampoint.exe") + "\" " + string.Join(" ", args));
			info.UseShellExecute = false;
			// The program's output is read and dropped: left to the test host's own output, it
			// can fill that pipe, and a program that writes to a full pipe stops.
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			Process process = Process.Start(info);
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			return process;
		}

		private static bool Listening(int port)
		{
			try
			{
				using (new System.Net.Sockets.TcpClient("localhost", port))
					return true;
			}
			catch (System.Net.Sockets.SocketException)
			{
				return false;
			}
		}

		/// <summary>
		/// The names of the windows on the display the tests run on: under Mono every control is a
		/// window named by its text, so a page's texts show that it is open.
		/// </summary>
		private static class Display
		{
			private delegate int ErrorHandler(IntPtr display, IntPtr error);

			private const string X11 = "libX11.so.6";
			[DllImport(X11)] private static extern IntPtr XOpenDisplay(IntPtr name);
			[DllImport(X11)] private static extern int XCloseDisplay(IntPtr display);
			[DllImport(X11)] private static extern IntPtr XDefaultRootWindow(IntPtr display);
			[DllImport(X11)] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
			[DllImport(X11)] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
			[DllImport(X11)] private static extern int XFree(IntPtr data);
			[DllImport(X11)] private static extern IntPtr XSetErrorHandler(ErrorHandler handler);
			[DllImport(X11, EntryPoint = "XSetErrorHandler")] private static extern IntPtr XRestoreErrorHandler(IntPtr handler);

			// A window may close while it is read; its error is ignored.
			private static readonly ErrorHandler IgnoreErrors = delegate { return 0; };

			public static bool Shows(string name)
			{
				IntPtr display = XOpenDisplay(IntPtr.Zero);
				IntPtr previous = XSetErrorHandler(IgnoreErrors);
				try
				{
					return Find(display, XDefaultRootWindow(display), name);
				}
				finally
				{
					XCloseDisplay(display);
					XRestoreErrorHandler(previous);
				}
			}

			private static bool Find(IntPtr display, IntPtr window, string name)
			{
				IntPtr text;
				if (XFetchName(display, window, out text) != 0 && text != IntPtr.Zero)
				{
					bool found = Marshal.PtrToStringAnsi(text) == name;
					XFree(text);
					if (found)
						return true;
				}
				IntPtr root, parent, children;
				int count;
				if (XQueryTree(display, window, out root, out parent, out children, out count) == 0)
					return false;
				try
				{
					for (int i = 0; i < count; i++)
						if (Find(display, Marshal.ReadIntPtr(children, i * IntPtr.Size), name))
							return true;
					return false;
				}
				finally
				{
					if (children != IntPtr.Zero)
						XFree(children);
				}
			}
		}

		private static bool Shows(string name, int seconds)
		{
			for (DateTime end = DateTime.Now.AddSeconds(seconds); !Display.Shows(name); Thread.Sleep(250))
				if (DateTime.Now > end)
					return false;
			return true;
		}

		private string m_settings;

		/// <summary>The engine's settings as the first start writes them, configured or not.</summary>
		private void Configure(bool configured)
		{
			m_settings = Calbelia.StreamPoint.Core.Configuration.StreamPointConfigurationFilePath.Replace('\\', Path.DirectorySeparatorChar);
			Calbelia.IO.PathServices.EnsureFolderExists(m_settings);
			using (Stream input = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Engine.StreamPoint.xml"))
			{
				string xml = new StreamReader(input).ReadToEnd().Replace("<OptIn>True", "<OptIn>False");
				File.WriteAllText(m_settings, configured ? xml.Replace("<StreamPointConfigured>false", "<StreamPointConfigured>true") : xml);
			}
		}

		private Process StartEngine(params string[] args)
		{
			Process first = Start(args);
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!Listening(StreamPointEngine.ServiceType.Port) && !first.HasExited && DateTime.Now < end)
				Thread.Sleep(500);
			Assert.IsFalse(first.HasExited, "the first start runs");
			Assert.IsTrue(Listening(StreamPointEngine.ServiceType.Port), "the first start publishes the engine");
			// The engine is published before it starts its sources and devices; a person's next
			// start comes once that is done (see README, Known faults).
			Thread.Sleep(5000);
			Assert.IsFalse(first.HasExited, "the engine stays up once its tray icon is shown");
			return first;
		}

		private static void Automate(params string[] args)
		{
			Assert.IsTrue(Start(args).WaitForExit(60000), "the second start ends once it has handed on its arguments");
		}

		private static void Stop(Process first)
		{
			if (!first.WaitForExit(0))
			{
				Start("-x").WaitForExit(60000);
				if (!first.WaitForExit(10000))
					first.Kill();
			}
			first.WaitForExit();
		}

		[TearDown]
		public void RemoveSettings()
		{
			File.Delete(m_settings);
		}

		[Test]
		public void SecondStartHandsItsArgumentsToTheRunningEngine()
		{
			// A configured engine that asks nothing at start: no setup wizard, no update opt-in.
			Configure(true);
			Process first = StartEngine("-s");
			try
			{
				Automate("-x");
				Assert.IsTrue(first.WaitForExit(60000), "-x reaches the running engine, which exits");
			}
			finally
			{
				Stop(first);
			}
		}

		[Test]
		public void CommandLineOptionsEachReachTheirHandler()
		{
			Configure(true);
			Process first = StartEngine("-s", "-c=2");
			try
			{
				Thread.Sleep(3000);
				Assert.IsFalse(Display.Shows("Settings"), "-s keeps every window shut");
				Assert.IsFalse(Display.Shows("Welcome to StreamPoint"), "a configured engine does not ask for the setup wizard");

				Automate("-c=2");
				Assert.IsTrue(Shows("Settings", 30), "-c opens the settings");
				Assert.IsTrue(Shows("Rooms and their receivers:", 5), "on the page given");
				Automate("-m");
				Assert.IsTrue(Shows("StreamPoint Monitor", 30), "-m opens the monitor");
				Automate("-hw");
				Assert.IsTrue(Shows("Plug in the USB dongle", 30), "-hw opens the hardware wizard");
				Automate("-w");
				Assert.IsTrue(Shows("Welcome to StreamPoint", 30), "-w opens the setup wizard");
			}
			finally
			{
				Stop(first);
			}
		}

		[Test]
		public void FirstStartWithoutConfigurationAsksForTheWizardAndIsThenConfigured()
		{
			Configure(false);
			Process first = Start();
			try
			{
				Assert.IsTrue(Shows("Welcome to StreamPoint", 60), "the setup wizard");
				StringAssert.Contains("<StreamPointConfigured>false", File.ReadAllText(m_settings));
				// The engine takes a second start's arguments while the wizard is open; -x closes it.
				Automate("-x");
				for (DateTime end = DateTime.Now.AddSeconds(30); !File.ReadAllText(m_settings).Contains("<StreamPointConfigured>true") && DateTime.Now < end; )
					Thread.Sleep(250);
				StringAssert.Contains("<StreamPointConfigured>true", File.ReadAllText(m_settings), "the wizard is not asked for again");
				Assert.IsFalse(Display.Shows("Welcome to StreamPoint"), "the wizard is closed");
				// The start goes on to its devices before the engine is closed.
				Thread.Sleep(5000);
			}
			finally
			{
				Stop(first);
			}
		}

		[Test, Apartment(ApartmentState.STA)]
		public void TrayIconFollowsTheLibraryUpdateThatTheMusicSourceChangesOnItsOwnThread()
		{
			// The engine Component with a published engine, as Streampoint.exe makes them, and its
			// tray icon made on this thread, the user-interface thread of the hidden main form.
			Configure(true);
			Component.Start();
			PublishedObject engine = (PublishedObject)PublishedObject.Create(StreamPointEngine.ServiceType, typeof(Source.Engine.Tests.EngineTest.DeviceEngine));
			Calbelia.Windows.Forms.ControlServices.MainForm.Instance.ToString();
			IDisposable tray = (IDisposable)Activator.CreateInstance(typeof(Component).Assembly.GetType("Calbelia.StreamPoint.Engine.TrayIcon"), true);
			NotifyIcon icon = (NotifyIcon)tray.GetType().GetField("m_systemTrayIcon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tray);
			Exception thrown = null;
			ThreadExceptionEventHandler onException = delegate(object sender, ThreadExceptionEventArgs e) { thrown = e.Exception; };
			Application.ThreadException += onException;
			try
			{
				// The music source's aggregator starts and ends updates on its own thread, while
				// the tray paints the icon.
				SynchronizingState updating = ((MusicStates)Component.Instance.Sources["Music"].States).SynchronizingState;
				Thread aggregator = new Thread(delegate() { for (int i = 0; i <= 400; i++) { updating.Synchronizing = i % 2 == 0; Thread.Sleep(1); } });
				aggregator.Start();
				for (DateTime end = DateTime.Now.AddSeconds(2); aggregator.IsAlive || DateTime.Now < end; Thread.Sleep(1))
					Application.DoEvents();
				Assert.IsNull(thrown, "the icon is painted while it changes");
				Assert.AreEqual(Resources.MusicAggregationTooltip, icon.Text, "the icon shows the update");
			}
			finally
			{
				Application.ThreadException -= onException;
				tray.Dispose();
				engine.Dispose();
				Component.Instance.Dispose();
			}
		}
	}
}
