/*
 * Ordered, index-addressable collection of attributes backed by an ArrayList that is only created
 * on first access. It is paired with a memory object that the constructor creates at once.
 * Index-based members check the index with Assert.InRange before touching the list, and key
 * lookups scan the list in order.
 */
using System;
using System.Collections;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Device.MediaRemote {
	internal sealed class AttributeList : IAttributeList
	{
        private ArrayList m_attributes; // declared with getter to be able to instantiate the object only when needed
        private IMemoryBlock m_memoryObject;
		
        private ArrayList Attributes
        {
            // Any access, even reading Count, creates the list if it is still null.
            get { return m_attributes ?? (m_attributes = new ArrayList()); }
        }

		public AttributeList()
		{
            m_memoryObject = new MemoryObjects.AttributeListMemoryObject(this); 
		}

		public IEnumerator GetEnumerator()
		{
			return Attributes.GetEnumerator();
		}

		public int Count
		{ get { return Attributes.Count; } }

        public IAttribute this[int index] 
        {
            get 
            {
                // The valid range is 0 to Count-1, so on an empty list no index passes.
                Assert.InRange(index, "index", 0, Count-1);
                return Attributes[index] as IAttribute;
            }
        }

        public IAttribute[] ToArray()
        {
            return Attributes.ToArray(typeof(IAttribute)) as IAttribute[];
        }

		public bool Contains(IAttribute attribute)
		{
			return Attributes.Contains(attribute);
		}

        public bool Contains(byte attributeKey)
        {
            // Linear scan for the first attribute with this key. Add doesn't reject duplicate
            // keys, so several attributes may match.
            foreach(IAttribute attribute in Attributes)
            {
                if(attribute.Key == attributeKey) return true;
            }

            return false;
        }

		public int IndexOf(IAttribute attribute)
		{
			return Attributes.IndexOf(attribute);
		}

		public int Add(IAttribute attribute)
		{
			return Attributes.Add(attribute);
		}

        public void AddRange(IAttribute[] attributes)
        {
            // A null array makes the foreach throw, while a null element is added like any other.
            foreach(IAttribute attribute in attributes)
            {
                Add(attribute);
            }
        }

		public void Insert(int index, IAttribute attribute)
		{
			// The upper bound is Count rather than Count-1, which allows an insert at the end.
			Assert.InRange(index, "index", 0, Count);
            Attributes.Insert(index, attribute);
		}

		public void Remove(IAttribute attribute)
		{
			Attributes.Remove(attribute);
		}

		public void RemoveAt(int index)
		{
			Assert.InRange(index, "index", 0, Count-1);
			Attributes.RemoveAt(index);
		}

		public void Clear()
		{
			Attributes.Clear();
		}

        public IMemoryBlock MemoryObject
        {
            get { return m_memoryObject; }
        }
	}
}
