/*
 * Stencils are identified by id, carry an index and a row count, and are collected in a list keyed
 * by id.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal class Stencil : IStencil
	{
		private string m_id;
		private int m_index;
		private int m_rowCount;

		private Stencil()
		{
		}

		public Stencil(string id, int index, int rowCount) : this()
		{
			// Row count must be between 1 and 255; the index is stored without a range check.
			Assert.InRange(rowCount, "rowCount", 1, Byte.MaxValue);

			m_id = id;
			m_index = index;
			m_rowCount = rowCount;
		}

		public override string ToString() {
			return (string.Format("[Stencil: Id={0}, RowCount={1}]", this.Id, this.RowCount));
		}

		public string Id
		{
			get {
				return (m_id);
			}
		}

		public int Index
		{
			get {
				return (m_index);
			}
		}

		public int RowCount
		{
			get
			{
				return (m_rowCount);
			}
		}
	}



	internal class StencilList : IStencilList
	{
		private Hashtable m_stencils;

		private Hashtable Stencils
		{
			get
			{
				return (m_stencils);
			}
		}

		public StencilList() : base()
		{
			m_stencils = new Hashtable();
		}

		#region Calbelia.StreamPoint.Device.MediaRemote.IStencilList Members

		public IEnumerator GetEnumerator()
		{
			// Enumerates stencils in hashtable order.
			return (Stencils.Values.GetEnumerator());
		}

		public int Count
		{
			get
			{
				return (Stencils.Count);
			}
		}

		public bool Contains(string stencilId)
		{
			return (Stencils.Contains(stencilId));
		}

		public IStencil this[string stencilId]
		{
			get
			{
				// Returns null when no stencil has that id.
				return (Stencils[stencilId] as IStencil);
			}
		}

		public bool Contains(IStencil stencil)
		{
			return (this.Contains(stencil.Id));
		}

		public void Add(IStencil stencil)
		{
			// Throws on a second stencil with the same id, since Hashtable.Add rejects duplicate
			// keys.
			Stencils.Add(stencil.Id, stencil);
		}
		public void Remove(IStencil stencil)
		{
			// Removes by id, so any stored stencil with that id is removed; an absent id does
			// nothing.
			Stencils.Remove(stencil.Id);
		}

		public void Clear()
		{
			Stencils.Clear();
		}

		#endregion
	}
}
