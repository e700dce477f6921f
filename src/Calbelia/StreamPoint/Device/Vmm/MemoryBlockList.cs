/*
 * Thin list of memory blocks over a lazily created ArrayList. It serves as both the writable and
 * the read-only block list interface. Index-based calls are guarded by range asserts. Sort orders
 * the blocks by virtual address through MemoryBlockComparer.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Device.Vmm
{
	internal sealed class MemoryBlockList : IMemoryBlockList, IMemoryBlockReadOnlyList, IEnumerable
	{
		#region Instance Constructor/Destructor

		public MemoryBlockList()
		{
		}

		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return MemoryBlocks.GetEnumerator();
		}
		#endregion

		#region IMemoryBlockReadOnlyList Members
		public int Count
		{
			get
			{
				return MemoryBlocks.Count;
			}
		}

		public IMemoryBlock this[int index]
		{
			get
			{
				// Valid indexes are 0 to Count-1; on an empty list no index passes.
				Assert.InRange(index, "index", 0, Count-1);
				return MemoryBlocks[index] as IMemoryBlock;
			}
		}

		/// <summary>
		/// Linear scan that returns the first block whose offset matches, or null when there is
		/// none.
		/// </summary>
		public IMemoryBlock GetFromOffset(int offset)
		{
			foreach (IMemoryBlock memoryBlock in this)
			{
				if (memoryBlock.Offset == offset)
					return memoryBlock;
			}

			return null;
		}

		public IMemoryBlock[] ToArray()
		{
			return MemoryBlocks.ToArray(typeof(IMemoryBlock)) as IMemoryBlock[];
		}

		public bool Contains(IMemoryBlock memoryBlock)
		{
			return MemoryBlocks.Contains(memoryBlock);
		}

		public int IndexOf(IMemoryBlock memoryBlock)
		{
			return MemoryBlocks.IndexOf(memoryBlock);
		}
		#endregion

		#region IMemoryBlockList Members
		public int Add(IMemoryBlock memoryBlock)
		{
			return MemoryBlocks.Add(memoryBlock);
		}

		public void AddRange(IMemoryBlock[] memoryBlocks)
		{
			foreach (IMemoryBlock memoryBlock in memoryBlocks)
			{
				Add(memoryBlock);
			}
		}

		public void Insert(int index, IMemoryBlock memoryBlock)
		{
			// Count itself is accepted, so inserting at Count appends.
			Assert.InRange(index, "index", 0, Count);
			MemoryBlocks.Insert(index, memoryBlock);
		}

		public void Remove(IMemoryBlock memoryBlock)
		{
			MemoryBlocks.Remove(memoryBlock);
		}

		public void RemoveAt(int index)
		{
			Assert.InRange(index, "index", 0, Count-1);
			MemoryBlocks.RemoveAt(index);
		}

		public void Clear()
		{
			MemoryBlocks.Clear();
		}

		public void Sort()
		{
			MemoryBlocks.Sort(new MemoryBlockComparer());
		}
		#endregion

		#region Instance Properties
		/// <summary>
		/// The ArrayList is only created on first use, so an unused list holds no storage.
		/// </summary>
		private ArrayList MemoryBlocks
		{
			get
			{
				if (m_memoryBlocks == null)
					return m_memoryBlocks = new ArrayList();

				return m_memoryBlocks;
			}
		}
		#endregion

		#region Instance Fields
		private ArrayList m_memoryBlocks;
		#endregion

	}
}
