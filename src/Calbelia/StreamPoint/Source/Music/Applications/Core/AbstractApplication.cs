/*
 * Wraps an external application process behind an IApplicationManager that Initialize builds from
 * the constructor's paths and the proxy create/destroy delegates, so Initialize must run before
 * any member that reaches the manager. Launch tries to attach to a running instance and launches a
 * new one only if none is available. StreamTo switches the target mixer and then restarts or
 * launches the application. The manager's Exited and Launched events come back out as this
 * object's Closed and Launched events, with this object as sender. Closed also clears the current
 * mixer.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	public abstract class AbstractApplication : Disposable
	{
		#region Fields
		/// <summary>
		/// Assigned only in Initialize; Running, Path, Proxy, Exit and the launch methods
		/// dereference it, so calling them before Initialize throws NullReferenceException.
		/// </summary>
		private IApplicationManager m_applicationManager;
		/// <summary>
		/// Set only by LaunchApplication and Restart, so Minimize does nothing when Launch merely
		/// attached to an instance that was already running.
		/// </summary>
		private bool m_applicationWasCreated = false;

		[NonSerialized]
		private static Log Log = new Log();
		
		/// <summary>
		/// Stays MinValue when Launch only attached. WaitLoggedIn then sees a huge elapsed span and
		/// waits 0 seconds.
		/// </summary>
		protected DateTime m_launchDate = DateTime.MinValue;
		/// <summary>
		/// Null means the default sink. It is cleared by StreamToDefault and by RaiseClosed.
		/// </summary>
		protected IMixer m_mixer;
		
		private string[] m_popupsClassNamePrefixes;
		private int m_launchWaitingDelay;
		/// <summary>
		/// Timeout that Exit passes to the manager's WaitForExit.
		/// </summary>
		protected int m_exitWaitingDelay;
		private string[] m_auxilliaryPathes;
		private string m_mainPath;
		#endregion
		
		#region Events
		public event EventHandler Closed
		{
			// Synchronized instance accessors lock on this, the same monitor Launch takes, so
			// subscribing blocks while a launch is in progress.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_closed += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_closed -= value;
			}
		}
		
		public event EventHandler Launched     
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_launched += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_launched -= value;
			}
		}
		#endregion
		
		#region Properties
		public bool Running
		{
			get
			{
				return m_applicationManager.Running;
			}
		}
		
		public string Path
		{
			get
			{
				return m_applicationManager.Path;
			}
		}
	
		public string CurrentAudioSink
		{
			get
			{
				return m_mixer != null ? m_mixer.Name : null;
			}
		}
		
		public IMixer CurrentMixer
		{
			get
			{
				return m_mixer;
			}
		}
		
		protected object Proxy
		{
			get
			{
				return m_applicationManager.Proxy;
			}
		}
		
		protected IExitEnabler ExitEnabler
		{
			set
			{
				Diagnostics.DesignByContract.Require.IsNotNull(m_applicationManager);
				m_applicationManager.ExitEnabler = value;
			}
		}
		#endregion
		
		#region Constructors
		public AbstractApplication(string mainPath, string[] auxilliaryPathes, string[] popupsClassNamePrefixes, int launchWaitingDelay, int exitWaitingDelay)
		{
			m_popupsClassNamePrefixes = popupsClassNamePrefixes;
			m_launchWaitingDelay = launchWaitingDelay;
			m_exitWaitingDelay = exitWaitingDelay;
			m_auxilliaryPathes = auxilliaryPathes;
			m_mainPath = mainPath;
		}
		#endregion
		
		/// <summary>
		/// Creates the manager, then subscribes OnExited and OnLaunched, which turn manager events
		/// into this object's Closed and Launched.
		/// </summary>
		public void Initialize(ApplicationManager.CreateProxyDelegate createProxy, ApplicationManager.DestroyProxyDelegate destroyProxy)
		{
			m_applicationManager = ApplicationManager.Create(m_mainPath,
															 m_auxilliaryPathes,
															 createProxy,
															 destroyProxy);
			m_applicationManager.Exited += new EventHandler(OnExited);
			m_applicationManager.Launched += new EventHandler(OnLaunched);
		}

		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry(disposing);

			// Only the managed path disposes the manager; the finalizer path (disposing false)
			// does nothing.
			if (disposing)
			{
				((IDisposable) m_applicationManager).Dispose();
			}
		}
				
		/// <summary>
		/// Acts only when the mixer differs from the current one. A second call with an equal mixer
		/// returns false and leaves the process alone, while StreamTo(null) with no current mixer
		/// still launches and returns true.
		/// </summary>
		public bool StreamTo(IMixer mixer)
		{
			if (m_mixer == null || !m_mixer.Equals(mixer))
			{
				m_mixer = mixer;
				
				if (Running)
				{
					// Application could not manage OutputPipe creation correctly if there were running.
					// In this case, restart it.
					Restart();
				}
				else
				{
					// Launch application
					Launch();
				}
				
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Only clears the field; a running application is neither restarted nor relaunched here.
		/// </summary>
		public void StreamToDefault()
		{
			m_mixer = null;
		}
		
		/// <summary>
		/// Blocks until at least 15 seconds have passed since the recorded launch. For example, a
		/// launch 4 seconds ago means an 11-second sleep.
		/// </summary>
		public void WaitLoggedIn()
		{
			Launch();

			WaitAtLeastSince(m_launchDate, 15);
		}

		public virtual bool AllowExit()
		{
			return true;
		}
		
		public bool ExitConditionally()
		{
			Log.MethodEntry();

			return m_applicationManager.ExitConditionally();
		}
		
		public virtual void Exit()
		{
			Log.MethodEntry();
			
			m_applicationManager.Exit();
			m_applicationManager.WaitForExit(m_exitWaitingDelay);
		}	

		/// <summary>
		/// lock(this) stops two callers from both failing to attach and each starting an instance.
		/// Exceptions other than ApplicationNotAvailableException propagate to the caller.
		/// </summary>
		public void Launch()
		{
			Log.Info("");
			lock(this)
			{
				try
				{
					m_applicationManager.Attach();
				}
				catch (ApplicationNotAvailableException)
				{
					LaunchApplication();
				}
			}
		}

		/// <summary>
		/// Runs outside the Launch lock, and it resets m_launchDate just as a fresh launch does.
		/// </summary>
		public void Restart()
		{
			m_applicationWasCreated = true;
			
			m_applicationManager.Restart(m_launchWaitingDelay);
			m_launchDate = DateTime.Now;
			Log.Verbose("Application {0} relaunched at {1}", m_applicationManager.Path, m_launchDate.ToString());
		}

		public void ReleaseProxy()
		{
			m_applicationManager.ReleaseProxy();
		}
		
		protected void LaunchApplication()
		{
			m_applicationWasCreated = true;
			
			m_applicationManager.Launch(m_launchWaitingDelay);

			m_launchDate = DateTime.Now;
			Log.Verbose("Application {0} launched at {1}", m_applicationManager.Path, m_launchDate.ToString());
		}

		protected virtual void Minimize()
		{
			Log.Info("");
			
			if (!m_applicationWasCreated)
			{
				return;
			}

			m_applicationManager.Minimize(m_launchWaitingDelay);
		}
		
		#region Events
		private void OnExited(object sender, EventArgs e)
		{
			Log.Info("ComObjects exe finished");

			RaiseClosed(this, EventArgs.Empty);
		}

		private void OnAboutToPromptUserToQuitEvent()
		{
			Log.Info("ComObjects requested to exit by user");
			Exit();
		}
		
		protected void WaitForExit(int timeout)
		{
			m_applicationManager.WaitForExit(timeout);
		}
		
		/// <summary>
		/// FileVersionInfo.GetVersionInfo throws FileNotFoundException when the path does not
		/// exist.
		/// </summary>
		protected static Version VersionOf(string path)
		{
			return FileUtils.GetVersion(FileVersionInfo.GetVersionInfo(path).ProductVersion.ToString());
		}
		
		private void WaitAtLeastSince(DateTime referenceDate, int waitingSeconds)
		{
			int secondsToWait = SecondsToWait(referenceDate, DateTime.Now, waitingSeconds);

			Log.Verbose("DateTime.Now : {0}", DateTime.Now.ToString());
			Log.Verbose("Waiting : {0}", secondsToWait);
				
			// Sleeps on the calling thread.
			System.Threading.Thread.Sleep(secondsToWait*1000);		
		}
		
		/// <summary>
		/// The elapsed time is truncated and capped at waitingSeconds. For example, 4.9 s elapsed
		/// of 15 gives 4, so the wait is 11; 20 s elapsed gives 0; a reference 3 s in the future
		/// gives 18.
		/// </summary>
		protected int SecondsToWait(DateTime referenceDate, DateTime currentDate, int waitingSeconds)
		{
			TimeSpan span = currentDate.Subtract(referenceDate);
			span = TimeSpan.FromTicks(span.Ticks);

			int elapsedSeconds = (int) Math.Min(span.TotalSeconds, waitingSeconds);
			int secondsToWait = Math.Max(waitingSeconds - elapsedSeconds, 0);
			
			return secondsToWait;
		}	
			
		private EventHandler m_closed;
		private EventHandler m_launched;
		/// <summary>
		/// The mixer is cleared before handlers run, so they see CurrentMixer as null, and the next
		/// StreamTo with any mixer counts as a change.
		/// </summary>
		protected void RaiseClosed(object sender, EventArgs e)
		{
			m_mixer = null;

			if (m_closed == null)
			{
				return;
			}
			m_closed(sender, e);
		}
		
		/// <summary>
		/// Replaces the manager as sender with this object.
		/// </summary>
		protected void OnLaunched(object sender, EventArgs e)
		{
			RaiseLaunched(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// An override that skips the base call stops Launched from reaching subscribers.
		/// </summary>
		protected virtual void RaiseLaunched(object sender, EventArgs e)
		{
			if (m_launched == null)
			{
				return;
			}
			m_launched(sender, e);
		}
		#endregion
	}
}
