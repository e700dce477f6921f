/*
 * Keeps an ordered IList of BaseState objects and turns their changes into collection events. Each
 * typed Add, Insert, Remove, RemoveAt, Clear and indexer set updates the ArrayList, attaches or
 * detaches this collection's handler on the affected state, then raises StateCollectionChanged. A
 * StateChanged raised by any member is forwarded through the collection's own StateChanged with
 * that member as argument, so listeners can watch one collection instead of every state.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for StateCollection.
	/// </summary>
	public class StateCollection : IList
	{
		#region Constructors / Destructor

		public StateCollection()
		{
			states = new ArrayList();			
		}
		#endregion // Constructors / Destructor

		#region Methods

		/// <summary>
		/// The delegate carries no arguments, so listeners must re-read the collection to see what
		/// changed.
		/// </summary>
		private void RaiseCollectionChanged()
		{	
			if (m_collectionChanged != null)
			{
				m_collectionChanged();				
			}
		}

		private void RaiseStateChanged(BaseState baseState)
		{						
			if (m_stateChanged != null)
			{
				m_stateChanged(baseState);				
			}
		}

		/// <summary>
		/// A state added twice is subscribed twice, and each of its changes then reaches
		/// StateChanged twice.
		/// </summary>
		private void AddHandler(BaseState baseState)
		{
			baseState.StateChanged += new StateChangeHandler(RaiseStateChanged);
		}

		private void RemoveHandler(BaseState baseState)
		{
			// A new delegate with the same target and method compares equal to the one added in
			// AddHandler, so this detaches it.
			baseState.StateChanged -= new StateChangeHandler(RaiseStateChanged);
		}

		public bool IsReadOnly
		{
			get { return states.IsReadOnly; }
		}
		
		#endregion // Methods
		#region Properties

		/// <summary>
		/// Gets or sets the state by index. 
		/// </summary>
		public BaseState this[int index]
		{
			get	{ return ((BaseState)(states[index])); }
			set		
			{
				// Replacing by index moves the handler from the old state to the new one and
				// raises a change event.
				BaseState old = (BaseState)states[index];
				// The typed setter accepts null, so both the old and the new slot are checked
				// before touching handlers.
				if (old != null)
				{
					RemoveHandler(old);
				}
				states[index] = value; 
				if (value != null)
				{
					AddHandler(value);
				}
				RaiseCollectionChanged();
			}
		}

		object IList.this[int index]
		{
			get	{ return this[index]; }
			set	{ 				
				// Replacing through the untyped IList indexer is refused; only the typed indexer
				// moves handlers correctly.
				throw new NotSupportedException(); 
			}
		}

		#endregion // Properties
		#region Methods

		public void RemoveAt(int index)
		{
			// Reading the state first lets its handler be detached; a bad index throws here,
			// before anything changes.
			BaseState state = (BaseState)states[index];
			RemoveHandler(state);
			states.RemoveAt(index);
			RaiseCollectionChanged();
		}

		public void Insert(int index, BaseState baseState)
		{
			states.Insert(index, baseState);
			AddHandler(baseState);
			RaiseCollectionChanged();
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, ((BaseState)(value)));			
		}

		public void Remove(BaseState baseState)
		{
			// ArrayList.Remove does nothing for an absent state, yet the handler removal and the
			// change event still run.
			states.Remove(baseState);
			RemoveHandler(baseState);
			RaiseCollectionChanged();
		}

		void IList.Remove(object value)
		{
			Remove(((BaseState)(value)));
		}

		public bool Contains(BaseState baseState)
		{
			// If value is not of type BaseState, this will return false.
			return (states.Contains(baseState));
		}

		bool IList.Contains(object value)
		{
			// A value that is not a BaseState makes this cast throw InvalidCastException; null
			// passes through.
			return Contains((BaseState)(value));
		}

		/// <summary>
		/// Removes all states from this collection
		/// </summary>
		public void Clear()
		{
			// Handlers must be detached before the list is emptied, because afterwards the states
			// are no longer reachable to unsubscribe.
			foreach (BaseState state in this)
			{
				RemoveHandler(state);
			}

			states.Clear();
			
			// Raised once for the whole clear, even when the collection was already empty.
			RaiseCollectionChanged();
		}

		public int IndexOf(BaseState baseState)
		{
			// Find the 0 based index of the state.
			return states.IndexOf(baseState);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(((BaseState)(value)));
		}

		public int Add(BaseState baseState)
		{
			// Returns the ArrayList index, for example 3 when three states were already present.
			int result = states.Add(baseState);			
			AddHandler(baseState);
			RaiseCollectionChanged();

			return result;
		}

		int IList.Add(object value)
		{
			return Add(((BaseState)(value)));
		}

		public bool IsFixedSize
		{
			get { return states.IsFixedSize; }
		}

		public bool IsSynchronized
		{
			get { return states.IsSynchronized; }
		}

		public int Count
		{
			get { return states.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			states.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return states.SyncRoot; }
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
		#endregion // Methods

		#region Events
		
		public event StateCollectionChangeHandler StateCollectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_collectionChanged += value;					
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_collectionChanged -= value;
			}
		}

		public event StateChangeHandler StateChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_stateChanged += value;					
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_stateChanged -= value;
			}
		}

		#endregion // Events
		#region Member Variables

		/// <summary>
		/// GetEnumerator and CopyTo read this list directly and raise no events.
		/// </summary>
		private ArrayList states;

		private Calbelia.StreamPoint.Base.StateCollectionChangeHandler m_collectionChanged;

		private Calbelia.StreamPoint.Base.StateChangeHandler m_stateChanged;

		#endregion // Member Variables		
	}
}
