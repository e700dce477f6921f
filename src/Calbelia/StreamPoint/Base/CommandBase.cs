using Calbelia;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Abstract class of the "command logic"
	/// </summary>
	public abstract class CommandBase : Disposable, ICommand
	{

		#region Abstract member variables

		/// <summary>
		/// Command parameters
		/// </summary>
		protected object[] m_parameters;

		/// <summary>
		/// Pointer to the parent command manager
		/// </summary>
		protected ICommandManager m_commandManager;

		/// <summary>
		/// Whether the command may last long
		/// </summary>
		protected bool m_mayLastLong;

		#endregion // Abstract member variables


		#region Abstract properties

		/// <summary>
		/// Id of the command
		/// </summary>
		public abstract string Id
		{
			get;
		}

		/// <summary>
		/// Executes the command logic
		/// </summary>
		public abstract void Execute();

		#endregion // Abstract properties


		#region Constructors

		/// <summary>
		/// Abstract command constructor
		/// </summary>
		public CommandBase( bool mayLastLong )
		{
			m_mayLastLong = mayLastLong;
		}

		#endregion // Constructors


		#region Disposable override

		/// <summary>
		/// Disposable base method overwrite
		/// </summary>
		/// <param name="disposing"> Whether <see cref="Dispose()"/> has been called manually or by the GC </param>
		protected override void Dispose(bool disposing)
		{
		}

		#endregion // Disposable override


		#region Ovewriten object methods

		/// <summary>
		/// Converts the command to a string.
		/// </summary>
		/// <returns> The command in a string format </returns>
		public override string ToString()
		{
			// Uses the last dot-separated segment of Id, so "a.b.Open" gives "Open" and an Id with
			// no dots gives itself. A null Id throws.
			string[] splittedId = Id.Split('.');

			return string.Format("{0}", splittedId[splittedId.Length - 1]);
		}
		#endregion // Ovewriten object methods


		#region ICommand properties implementation

		/// <summary>
		/// Gets or sets the command manager.
		/// </summary>
		public ICommandManager Manager
		{
			get { return m_commandManager; }
			set { m_commandManager = value; }
		}
		#endregion // ICommand properties implementation


		#region ICommand methods implementation

		/// <summary>
		/// A command manager interface method.
		/// </summary>
		public void Execute(params object[] parameters)
		{
			// The parameters go with the queued run and are stored on the queue thread just before
			// it executes, so a second call before the first runs keeps its own.
			// Manager must be set first, for example by CommandManager.Add, or this throws
			// NullReferenceException.
			Manager.ProcessCommand(new QueuedRun(this, parameters));
		}

		/// <summary>
		/// A command manager interface method.
		/// </summary>
		public virtual void Commit()
		{
		}

		/// <summary>
		/// A command manager interface method.
		/// </summary>
		public virtual void Rollback()
		{
		}	
		#endregion // ICommand methods implementation


		#region Class to hold a run with its parameters

		/// <summary>
		/// One queued run of a command, with the parameters it was called with.
		/// </summary>
		private sealed class QueuedRun : ICommand
		{
			private CommandBase m_command;
			private object[] m_parameters;

			public QueuedRun(CommandBase command, object[] parameters)
			{
				m_command = command;
				m_parameters = parameters;
			}

			public string Id { get { return m_command.Id; } }

			public ICommandManager Manager
			{
				get { return m_command.Manager; }
				set { m_command.Manager = value; }
			}

			public void Execute(params object[] parameters) { m_command.Execute(parameters); }

			public void Execute()
			{
				m_command.m_parameters = m_parameters;
				m_command.Execute();
			}

			public void Commit() { m_command.Commit(); }
			public void Rollback() { m_command.Rollback(); }
			public void Dispose() {}
		}
		#endregion // Class to hold a run with its parameters
	}
}
