using System.Runtime.CompilerServices;
using System.Threading;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Threading;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Manages all commands' executions
	/// </summary>
	public class CommandManager: Disposable, ICommandManager
	{
		#region Member variables

		/// <summary>
		/// Queue handling command jobs FIFO
		/// </summary>
		private IBatchQueue m_commandsQueue;

		/// <summary>
		/// Indicates whether the current command job is over
		/// </summary>
		private ManualResetEvent m_commandJobOver;

		/// <summary>
		/// Direct commands
		/// </summary>
		private ICommandCollection m_directCommands;

		/// <summary>
		/// Routed commands
		/// </summary>
		private ICommandCollection m_routedCommands;

		/// <summary>
		/// Command processed delegate
		/// </summary>
		private System.EventHandler m_commandProcessed;

		/// <summary>
		/// Raised when a command has been processed
		/// </summary>
		public event System.EventHandler CommandProcessed
		{
			// Synchronized accessors lock on this instance while the delegate is combined, so
			// handlers can be added from any thread.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_commandProcessed += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_commandProcessed -= value;
			}
		}

		#endregion // Member variables

		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandManager"/> class.
		/// </summary>
		public CommandManager()
		{
			// Instanciate commands' collections
			m_directCommands = new CommandCollection();
			m_routedCommands = new CommandCollection();

			// Create manual reset event
			m_commandJobOver = new ManualResetEvent(false);
			// Starts in the signalled state, so ShutDown does not block when no command has ever
			// run.
			m_commandJobOver.Set();

			// Create commands queue
			m_commandsQueue = new BatchQueue("CommandManagerBatchQueue", ThreadPriority.Normal, false);
			// The queue thread runs commands with the creating thread's UI culture, so resource
			// lookups inside commands give the same language.
			m_commandsQueue.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			m_commandsQueue.Start();
		}

		/// <summary>
		/// Disposes of all unmanaged objects. Empties the commands' collections. Terminates the Commands Queue.
		/// </summary>
		/// <param name="disposing"> Whether <see cref="Dispose()"/> has been called manually or by the GC </param>
		protected override void Dispose(bool disposing)
		{
			// Locals
			Log.LogMethodEntry(disposing);			

			// Dispose managed ressources
			if (disposing)
			{
				// Dispose all direct commands
				foreach (ICommand direct in this.DirectCommands)
				{
					// Each command is disposed even if it is still queued. The arrays are fresh
					// copies, so the collections are not changed during the loop.
					direct.Dispose();
				}

				// Dispose all routed commands
				foreach (ICommand routed in this.RoutedCommands)
				{
					routed.Dispose();
				}

				// Stop and dispose commands queue
                           ((System.IDisposable)m_commandsQueue).Dispose();
			}

			Log.LogMethodExit();
		}

		#endregion // Constructors / Destructor

		#region Properties

		/// <summary>
		/// Returns a new array on each call. The CopyTo cast fails if a stored command is not an
		/// IDirectCommand.
		/// </summary>
		public IDirectCommand[] DirectCommands
		{
			get
			{ 
				IDirectCommand[] direct = new IDirectCommand[m_directCommands.Count];
				m_directCommands.CopyTo(direct, 0);
				return direct;
			}
		}

		public IRoutedCommand[] RoutedCommands
		{
			get
			{
				IRoutedCommand[] routed = new IRoutedCommand[m_routedCommands.Count];
				m_routedCommands.CopyTo(routed, 0);
				return routed;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds the direct command into the manager with the idenfier specified
		/// </summary>
		/// <param name="id">The identifier with which the command should be registered.</param>
		/// <param name="command">The command to be registered.</param>
		public void Add(string id, IDirectCommand command)
		{
			m_directCommands.Add(id, command);

			// The manager is assigned after a successful Add, so a duplicate Id throws before the
			// command is taken over.
			command.Manager = this;
		}

		
		/// <summary>
		/// Adds the routed command into the manager with the idenfier specified
		/// </summary>
		/// <param name="id">The identifier with which the command should be registered.</param>
		/// <param name="command">The command to be registered.</param>
		public void Add(string id, IRoutedCommand command)
		{
			m_routedCommands.Add(id, command);
			command.Manager = this;
		}

		public IDirectCommand GetDirectCommand(string id)
		{
			// A missing id returns null. An empty id throws ArgumentOutOfRangeException from the
			// collection.
			return m_directCommands[id] as IDirectCommand;
		}

		public IRoutedCommand GetRoutedCommand(string id)
		{
			return m_routedCommands[id] as IRoutedCommand;
		}

		/// <summary>
		/// Processes a command by adding it to the Commands Queue
		/// </summary>
		/// <param name="command">Command to process</param>
		public void ProcessCommand(ICommand command)
		{
			// Each call creates a new job. The same command can be queued several times, and the
			// runs execute in FIFO order.
			IJob job = new CommandJob(command);

			job.Started += new System.EventHandler(OnCommandJobStarted);
			job.Canceled += new OperationCanceledEventHandler(OnCommandJobCanceled);
			job.Finished += new System.EventHandler(OnCommandJobFinished);

			m_commandsQueue.Add(job);
		}

		/// <summary>
		/// Shuts down the command manager.
		/// </summary>
		public void ShutDown()
		{
			// Cancel all pending commands
			CancelPendingCommands();

			// Wait for currently running command to end
			WaitCurrentCommandFinished();
		}

		/// <summary>
		/// Cancels all commands execution in the queue
		/// </summary>
		public void CancelPendingCommands()
		{
			m_commandsQueue.CancelPendingJobs();
		}

		/// <summary>
		/// Raised when a command job starts
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">EventArgs holding event args</param>
		private void OnCommandJobStarted(object sender, System.EventArgs e)
		{
			// Runs on the queue thread. While the job runs, ShutDown blocks on this event.
			m_commandJobOver.Reset();
		}

		/// <summary>
		/// Raised when a command job is canceled
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">CanceledEventArgs holding event args</param>
		private void OnCommandJobCanceled(object sender, OperationCanceledEventArgs e)
		{
			// A cancelled job also releases the wait and raises CommandProcessed, so listeners see
			// both outcomes.
			m_commandJobOver.Set();
			RaiseCommandProcessed();
		}

		/// <summary>
		/// Raised when commands' queue is free of any command job
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">EventArgs holding event args</param>
		private void OnCommandJobFinished(object sender, System.EventArgs e)
		{
			m_commandJobOver.Set();
			RaiseCommandProcessed();
		}
		/// <summary>
		/// Waits until current command job is finished
		/// </summary>
		private void WaitCurrentCommandFinished()
		{
			// Waits without a timeout. A command that never finishes keeps ShutDown blocked.
			m_commandJobOver.WaitOne();
		}

		/// <summary>
		/// Raises the <see cref="CommandProcessed"/> event.
		/// </summary>
		private void RaiseCommandProcessed()
		{
			// Reading the field without a local copy allows a handler removed on another thread in
			// between to cause a NullReferenceException.
			if (m_commandProcessed == null)
			{
				return;
			}

			// Raised on the queue thread, not the UI thread. Handlers must marshal any control
			// access.
			m_commandProcessed(this, System.EventArgs.Empty);
		}
		#endregion // Methods


		#region Class to hold commands as jobs

		/// <summary>
		/// Holds information about a command launched from a menu item by a user.
		/// </summary>
		private class CommandJob : AbstractJob
		{
			#region Constructors

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="command"> Command to be holden </param>
			public CommandJob(ICommand command) : base(command.Id)
			{
				m_command = command;
			}

			#endregion // Constructors

			#region Skeleton Implementation

			public override void Run()
			{
				// A job cancelled before it starts skips Execute, but a running command is not
				// interrupted.
				if (m_cancelRequested)
				{
					return;
				}

				m_command.Execute();
			}

			#endregion // Skeleton Implementation

			#region Private Properties

			public ICommand Command
			{
				get { return m_command; }
			}

			#endregion // Private Properties

			#region Member Variables

			private ICommand m_command;

			private bool m_cancelRequested;

			#endregion // Member Variables

			/// <summary>
			/// Sets the cancel requested.
			/// </summary>
			public override bool CancelRequested
			{
				set { m_cancelRequested = value; }
			}
		}
		#endregion // Class to hold commands as jobs
		
		/// <summary>Logger object.</summary>
		[System.NonSerializedAttribute]
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

	}
	
}
