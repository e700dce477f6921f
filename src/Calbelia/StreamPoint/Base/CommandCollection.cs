using System;
using System.Collections;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	///  implementation of aggregate for command storage and manipulation
	/// </summary>
	public class CommandCollection : ICommandCollection 
	{

		#region Member variables

		/// <summary>
		/// Command storage, in insertion order
		/// </summary>
		private System.Collections.Specialized.OrderedDictionary m_commands;


		#endregion


		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public CommandCollection()
		{
			m_commands = new System.Collections.Specialized.OrderedDictionary();
		}

		#endregion


		#region Properties


		/// <summary>
		/// Used to access the commands by index
		/// </summary>
		public ICommand this[string key] 
		{ 
			get  
			{	
				// Empty keys are rejected, but a missing key returns null instead of throwing.
				Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));

				return m_commands[key] as ICommand;
			}
		}

		/// <summary>
		/// Gets the number of commands in the collection.
		/// </summary>
		public int Count 
		{ 
			get { return m_commands.Count; } 
		}
		#endregion


		#region Methods

		/// <summary>
		/// Checks if item with key "key" exists in the collection
		/// </summary>
		/// <param name="key"> Key of the checked item </param>
		/// <returns> Whether the key exists </returns>
		public bool Contains(string key)
		{
			Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));

			return m_commands.Contains(key);   
		}

		/// <summary>
		/// Removes all command bindings from this collection.
		/// Also removes all commands.
		/// </summary>
		public void Clear()
		{
			m_commands.Clear();
		}
		

		/// <summary>
		/// Inserts a new item into the collection. Throws an exception
		/// if a an item already exists with the specified key name.
		/// </summary>
		/// <param name="key"> Key of the added item </param>
		/// <param name="command"> New item </param>
		public void Add(string key, ICommand command )
		{
			Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));
			Require.IsNotNull(command, "command");
			// The duplicate check comes before storing, so an existing command is never silently
			// replaced.
			Require.IsTrue(!this.Contains(key), string.Format("Command with key '{0}' already exists", key), typeof(ExistingItemException));
			
			// This is reached only after the duplicate check passes.
			m_commands[key] = command;
		}

		/// <summary>
		/// Removes the specified item from the collection.
		/// Throws an exception if a an item does not exist with
		/// the specified key name.
		/// </summary>
		/// <param name="key"> Key of the removed item </param>
		public void Remove(string key)
		{
			Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));
			// A missing key raises InexistentItemException rather than being ignored.
			Require.IsTrue(this.Contains(key), string.Format("Command with key '{0}' does not exist", key), typeof(InexistentItemException));
			m_commands.Remove(key);
		}


		public void CopyTo(Array array, int index)
		{
			// Copies values in insertion order.
			m_commands.Values.CopyTo(array, index);
		}

		/// <summary>
		/// Enumerates commands, not keys. In insertion order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_commands.Values.GetEnumerator();
		}

		#endregion // Methods
	}
}
