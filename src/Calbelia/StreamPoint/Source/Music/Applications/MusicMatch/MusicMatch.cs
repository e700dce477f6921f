/*
 * Wraps the player program for the application base class, which is given the main executable, the
 * helper executables that are ended with it and the pop-up window class. Initialize hands it
 * CreateProxy and DestroyProxy. Player calls go through the Director property, which reads the
 * base's Proxy, so the first call can start the program; it makes a Director whose events are
 * re-raised as this object's own. The library object is made on first use and released on Dispose.
 * Every executable path is built from the install folder read from the registry.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using DirectorLib;
using Calbelia.Configuration;
using Calbelia.Configuration.Registry;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using ErrorEventArgs = Calbelia.StreamPoint.Source.Music.Applications.Core.ErrorEventArgs;
using ErrorEventHandler = Calbelia.StreamPoint.Source.Music.Applications.Core.ErrorEventHandler;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// Musicmatch Jukebox: its library is read through the program's library object, its player
	/// is driven through a Director made when the program runs (the application's proxy).
	/// </summary>
	public class MusicMatch : AbstractApplication, IMusicMatch
	{
		[NonSerialized]
		private static Log Log = new Log();

		private const string PopupClassName = "#32770";
		private const string MusicMatchRegistryKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\MusicMatch\Musicmatch Jukebox\4.0\MainApp\AppPath";

		private int m_operationTimeout;
		private ISupportLibrary m_library;

		/// <summary>Timeouts in milliseconds.</summary>
		public MusicMatch(int launchTimeout, int exitTimeout, int operationTimeout)
			: base(MusicMatchExecutablePath,
				new string[] { MusicMatchDirectorExecutablePath, MusicMatchUpdateMgr1ExecutablePath, MusicMatchUpdateMgr2ExecutablePath,
					MusicMatchTDMExecutablePath, MusicMatchTaskExecutablePath, MusicMatchTrayExecutablePath, MusicMatchDiagExecutablePath },
				new string[] { PopupClassName }, launchTimeout, exitTimeout)
		{
			m_operationTimeout = operationTimeout;
			// Called in the constructor body because the delegates bind instance methods, and
			// `this` cannot be used in the base constructor call.
			Initialize(new ApplicationManager.CreateProxyDelegate(CreateProxy), new ApplicationManager.DestroyProxyDelegate(DestroyProxy));
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && m_library != null)
				{
					// Only a COM object's runtime wrapper is released; base.Dispose runs even if
					// this throws.
					if (Marshal.IsComObject(m_library))
						Marshal.ReleaseComObject(m_library);
					m_library = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#region Library
		public ITracks Tracks
		{
			get { return Library.Tracks; }
		}

		public IPlaylists Playlists
		{
			get { return Library.Playlists; }
		}

		private ISupportLibrary Library
		{
			get
			{
				// Locking the instance lets all callers share one library object.
				lock (this)
				{
					if (m_library == null)
						m_library = new SupportLibraryClass();
					return m_library;
				}
			}
		}
		#endregion

		#region Player
		public void Post(int command)
		{
			Director.Post(command);
		}

		public void Post(int command, string data)
		{
			Director.Post(command, data);
		}

		public void Send(int command, string data, int timeout)
		{
			Director.Send(command, data, timeout);
		}

		public string Get(int command, int timeout)
		{
			return Director.Get(command, timeout);
		}

		public string Get(int command, string data, int timeout)
		{
			return Director.Get(command, data, timeout);
		}

		public event ErrorEventHandler Error;
		public event EventHandler Finished;
		public event StreamingEventHandler Streaming;
		public event EventHandler Playing;
		public event EventHandler Paused;
		public event EventHandler Stopped;

		private IDirector Director
		{
			// Reading Proxy may launch the program and create the Director; the cast holds because
			// CreateProxy returns an IDirector.
			get { return (IDirector)Proxy; }
		}
		#endregion

		#region Proxy
		private object CreateProxy()
		{
			// The handlers are attached before Register, so notifications that arrive right after
			// registration reach them.
			IDirector director = new Director(new SupportRemoteClassWrapper());
			director.Error += new ErrorEventHandler(OnError);
			director.Finished += new EventHandler(OnFinished);
			director.Streaming += new StreamingEventHandler(OnStreaming);
			director.Playing += new EventHandler(OnPlaying);
			director.Paused += new EventHandler(OnPaused);
			director.Stopped += new EventHandler(OnStopped);
			director.Register();
			return director;
		}

		private void DestroyProxy()
		{
			// Unhooks the handlers that CreateProxy added, then disposes the Director, which
			// removes its message handler and disposes the remote.
			IDirector director = (IDirector)Proxy;
			director.Error -= new ErrorEventHandler(OnError);
			director.Finished -= new EventHandler(OnFinished);
			director.Streaming -= new StreamingEventHandler(OnStreaming);
			director.Playing -= new EventHandler(OnPlaying);
			director.Paused -= new EventHandler(OnPaused);
			director.Stopped -= new EventHandler(OnStopped);
			director.Dispose();
		}

		private void OnError(object sender, ErrorEventArgs e)
		{
			// Each handler re-raises the event with this object as the sender, so subscribers
			// never see the Director.
			if (Error != null)
				Error(this, e);
		}

		private void OnFinished(object sender, EventArgs e)
		{
			if (Finished != null)
				Finished(this, e);
		}

		private void OnStreaming(object sender, StreamingEventArgs e)
		{
			if (Streaming != null)
				Streaming(this, e);
		}

		private void OnPlaying(object sender, EventArgs e)
		{
			if (Playing != null)
				Playing(this, e);
		}

		private void OnPaused(object sender, EventArgs e)
		{
			if (Paused != null)
				Paused(this, e);
		}

		private void OnStopped(object sender, EventArgs e)
		{
			if (Stopped != null)
				Stopped(this, e);
		}
		#endregion

		#region Paths
		public static string MusicMatchExecutablePath { get { return InstallationPath + "mmjb.exe"; } }
		public static string MusicMatchDirectorExecutablePath { get { return InstallationPath + "mmDirector.exe"; } }
		public static string MusicMatchUpdateMgr1ExecutablePath { get { return InstallationPath + "UpdateMgr.exe"; } }
		public static string MusicMatchUpdateMgr2ExecutablePath { get { return InstallationPath + "UpdateMgr2.exe"; } }
		public static string MusicMatchTDMExecutablePath { get { return InstallationPath + "mmTDM.exe"; } }
		public static string MusicMatchTaskExecutablePath { get { return InstallationPath + "mmTask.exe"; } }
		public static string MusicMatchTrayExecutablePath { get { return InstallationPath + "mmTray.exe"; } }
		public static string MusicMatchDiagExecutablePath { get { return InstallationPath + "mmDiag.exe"; } }

		/// <summary>The program's folder from the registry, or "" when it is not installed.</summary>
		private static string InstallationPath
		{
			get
			{
				// Read on every access, so each path property consults the registry again.
				IConfiguration registry = new RegistryManager();
				string path = registry.GetString(MusicMatchRegistryKeyPath, String.Empty);
				// An empty registry value gives "" and bare file names; otherwise the folder
				// passes through PathServices.ForceDirectory before the file names are appended.
				return path.Length == 0 ? String.Empty : PathServices.ForceDirectory(path);
			}
		}

		public static bool Installed
		{
			// Static, so it can be checked without making an instance; with no registry value the
			// bare name is looked up relative to the current folder.
			get { return File.Exists(MusicMatchExecutablePath); }
		}

		public static Version Version
		{
			get { return VersionOf(MusicMatchExecutablePath); }
		}
		#endregion
	}
}
