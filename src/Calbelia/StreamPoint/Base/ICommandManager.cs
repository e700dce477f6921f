/*
 * Defines disposable commands that execute, commit or roll back, a string-keyed collection of
 * them, and a manager that registers direct and routed commands by id, processes commands and
 * raises CommandProcessed.
 */
using System;

namespace Calbelia.StreamPoint.Base
{
	#region Enums
	/// <summary>
	/// Values rise from High = 1 to Low = 3, and Unknown = 0 is the enum's default value.
	/// </summary>
	public enum CommandPriority : int
	{
		Unknown  = 0,
		High     = 1,
		Medium   = 2,
		Low      = 3
	}
	#endregion

	#region ICommand
	public interface ICommand : IDisposable
	{
		string Id				{ get; }
		ICommandManager Manager { get; set; }

		void Execute(params object[] parameters);
		void Execute();
		void Commit();
		void Rollback();
	}
	#endregion

	#region ICommandCollection
	public interface ICommandCollection : System.Collections.IEnumerable
	{
		ICommand this[string key] { get; }
		int Count { get; }
		bool Contains(string key);
		void Clear();
		void Add(string key, ICommand command);
		void Remove(string key);
		void CopyTo(Array array, int index);
	}
	#endregion

	#region ICommandManager
	public interface ICommandManager : IDisposable
	{
		event EventHandler CommandProcessed;

		/// <summary>
		/// Add is overloaded by command kind, matching the separate DirectCommands and
		/// RoutedCommands getters.
		/// </summary>
		void Add(string id, IDirectCommand command);
		void Add(string id, IRoutedCommand command);

		IDirectCommand[] DirectCommands { get; }
		IRoutedCommand[] RoutedCommands { get; }

		IDirectCommand GetDirectCommand(string id);
		IRoutedCommand GetRoutedCommand(string id);

		void ProcessCommand(ICommand command);
		void CancelPendingCommands();

		void ShutDown();
	}
	#endregion
}
