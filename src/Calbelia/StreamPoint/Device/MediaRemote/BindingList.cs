/*
 * Abstract list of bindings, allocated on first access, that can be linked to a next binding list
 * to form a chain walked by FirstNotEmptyBindingList. Subclasses decide IsPrivate, and each
 * instance also owns a memory object created in the constructor. The chain link is fixed at
 * construction and read-only afterwards.
 */
using System;
using System.Collections;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal abstract class BindingList : IBindingList
	{
		private ArrayList		m_bindings;	// declared with getter to be able to instantiate the object only when needed
		private IBindingList	m_nextBindingList;
        private IMemoryBlock    m_memoryObject;

        public abstract bool IsPrivate { get; }

        private ArrayList Bindings 
        {
            get { return m_bindings ?? (m_bindings = new ArrayList()); }
		}

		protected BindingList()
        {
            m_nextBindingList = null;
			m_memoryObject = new MemoryObjects.BindingListMemoryObject(this);
		}
		
        /// <summary>
        /// Chains to the parameterless constructor first, so the memory object exists before the
        /// null link is replaced.
        /// </summary>
        protected BindingList(IBindingList nextBindingList)
			: this()
		{
			m_nextBindingList = nextBindingList;
		}

		public IEnumerator GetEnumerator()
		{
			return Bindings.GetEnumerator();
		}

		public int Count
		{
			get { return Bindings.Count; }
		}

        public IBinding this[int index]
        {
            // There is no range check here, so an out-of-range index gets the ArrayList's
            // ArgumentOutOfRangeException; Insert and RemoveAt behave the same way.
            get { return Bindings[index] as IBinding; }
        }

        public IBinding[] ToArray()
        {
            return Bindings.ToArray(typeof(IBinding)) as IBinding[];
        }
        public bool Contains(IBinding binding)
		{
			return Bindings.Contains(binding);
		}

		public int IndexOf(IBinding binding)
		{
			return Bindings.IndexOf(binding);
		}

		public int Add(IBinding binding)
		{
			return Bindings.Add(binding);
		}

        public void AddRange(IBinding[] bindings)
        {
            foreach(IBinding binding in bindings)
            {
                Add(binding);
            }
        }

		public void Insert(int index, IBinding binding)
		{
			Bindings.Insert(index, binding);
		}

		public void Remove(IBinding binding)
		{
			Bindings.Remove(binding);
		}

		public void RemoveAt(int index)
		{
			Bindings.RemoveAt(index);
		}

		public void Clear()
		{
			Bindings.Clear();
		}

        public IBindingList NextBindingList
        {
            get { return m_nextBindingList; }
        }

        public IBindingList FirstNotEmptyBindingList
        {
			// Walks the chain. For A (empty) -> B (empty) -> C (two bindings) it returns C, and if
			// every list down to a null link is empty it returns null.
			get
			{
				if(Bindings.Count > 0)
				{
					return this;
				}
				else if(NextBindingList == null)
				{
					return null;
				}
				else
				{
					return NextBindingList.FirstNotEmptyBindingList;
				}
			}
		}

        public IMemoryBlock MemoryObject
        {
            get { return m_memoryObject; }
        }

	}
}
