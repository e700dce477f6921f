using System;
using System.Collections;

namespace Calbelia.StreamPoint.Base.Actions
{
	/// <summary>
	/// Aggregate representing a list of 
	/// <see cref="ActionItem">ActionItem</see>s
	/// </summary>
	public class ActionItemCollection : IList
	{
		#region Member Variables
		
		private ArrayList actionList;
		#endregion // Member Variables

		
		#region Constructors / Destructor
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ActionItemCollection"/> class.
		/// </summary>
		public ActionItemCollection()
		{
			actionList = new ArrayList();
		}
		#endregion // Constructors / Destructor
		
		#region Methods

		/// <summary>
		/// Creates a new action item and adds it to the collection
		/// </summary>
		/// <param name="name"> Name of the action </param>
		/// <param name="displayText"> Text to be displayed in the user interface </param>
		/// <param name="execute"> Function to execute the action </param>
		/// <returns> The newly created action item</returns>
		public ActionItem Add(string name, string displayText, ActionHandler execute)
		{
			// Routes through Add(ActionItem) so the new item's Parent is set to this collection.
			ActionItem action = new ActionItem(name, displayText, execute);
			Add(action);
			return action;
		}

		/// <summary>
		/// Creates a new action item and adds it to the collection
		/// </summary>
		/// <param name="name"> Name of the action </param>
		/// <param name="displayText"> Text to be displayed in the user interface </param>
		/// <param name="execute"> Function to execute the action </param>
		/// <param name="isEnabled"> Enables the action </param>
		/// <returns> The newly created action item</returns>
		public ActionItem Add(string name, string displayText, ActionHandler execute, bool isEnabled)
		{
			ActionItem action = new ActionItem(name, displayText, execute, isEnabled);
			Add(action);
			return action;
		}

		/// <summary>
		/// Creates a new action item and adds it to the collection
		/// </summary>
		/// <param name="name"> Name of the action </param>
		/// <param name="displayText"> Text to be displayed in the user interface </param>
		/// <param name="execute"> Function to execute the action </param>
		/// <param name="isEnabled"> Enables the action </param>
		/// <param name="isChecked"> Checks the action </param>
		/// <returns> The newly created action item</returns>
		public ActionItem Add(string name, string displayText, ActionHandler execute, bool isEnabled,
			bool isChecked)
		{
			ActionItem action = new ActionItem(name, displayText, execute, isEnabled, isChecked);
			Add(action);
			return action;
		}

		/// <summary>
		/// Passes the inner ArrayList's flag through. For a list created here it is always false.
		/// </summary>
		public bool IsReadOnly
		{
			get { return actionList.IsReadOnly; }
		}
		
		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the action by index. 
		/// </summary>
		public ActionItem this[int index]
		{
			get	{ return ((ActionItem)(actionList[index])); }
			// Replaces the slot without setting the new item's Parent.
			set	{ actionList[index] = value; }
		}

		object IList.this[int index]
		{
			get	{ return this[index]; }
			// A value that is not an ActionItem throws InvalidCastException rather than being
			// rejected quietly.
			set	{ this[index] = ((ActionItem)(value)); }
		}

		#endregion // Properties
		#region Methods

		public void RemoveAt(int index)
		{
			// Remove the item from the collection. 
			actionList.RemoveAt(index);
		}

		/// <summary>
		/// Unlike Add, this does not set the item's Parent.
		/// </summary>
		public void Insert(int index, ActionItem actionItem)
		{
			// Insert the item into the collection at the specified index.
			actionList.Insert(index, actionItem);
		}

		void IList.Insert(int index, object actionItem)
		{
			Insert(index, ((ActionItem)(actionItem)));
		}

		/// <summary>
		/// Compares by reference, since ActionItem does not override Equals. Parent stays set after
		/// removal.
		/// </summary>
		public void Remove(ActionItem actionItem)
		{
			// Remove the item from the collection.
			actionList.Remove(actionItem);
		}

		void IList.Remove(object actionItem)
		{
			Remove(((ActionItem)(actionItem)));
		}

		public bool Contains(ActionItem actionItem)
		{
			// If value is not of type ActionItem, this will return false.
			return (actionList.Contains(actionItem));
		}

		bool IList.Contains(object actionItem)
		{
			// The cast throws InvalidCastException for a non-ActionItem, so the comment in
			// Contains(ActionItem) holds only for null.
			return Contains((ActionItem)(actionItem));
		}

		/// <summary>
		/// Removes all Actions from this collection
		/// </summary>
		public void Clear()
		{
			// Clear the collection.
			actionList.Clear();
		}

		public int IndexOf(ActionItem actionItem)
		{
			// Find the 0 based index of the item.
			return actionList.IndexOf(actionItem);
		}

		int IList.IndexOf(object actionItem)
		{
			return IndexOf(((ActionItem)(actionItem)));
		}

		/// <summary>
		/// Setting Parent first means a null item throws before anything is stored. The same item
		/// can be added more than once, and Parent then points to the last collection it was added
		/// to.
		/// </summary>
		public int Add(ActionItem actionItem)
		{
			actionItem.Parent = this;
			return actionList.Add(actionItem);
		}

		int IList.Add(object actionItem)
		{
			return Add(((ActionItem)(actionItem)));
		}

		

		public bool IsFixedSize
		{
			get { return actionList.IsFixedSize; }
		}

		/// <summary>
		/// Enumerates the inner ArrayList, so changing the collection while iterating throws
		/// InvalidOperationException.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return actionList.GetEnumerator();
		}

		public int Count
		{
			get { return actionList.Count; }
		}

		public bool IsSynchronized
		{
			get { return actionList.IsSynchronized; }
		}

		public void CopyTo(Array array, int index)
		{
			actionList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return actionList.SyncRoot; }
		}
		#endregion // Methods
	}
}
