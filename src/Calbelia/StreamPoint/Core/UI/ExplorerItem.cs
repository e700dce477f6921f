using System;
using System.ComponentModel;

namespace Calbelia.StreamPoint.Core.UI
{
	/// <summary>
	/// Explorer Item
	/// </summary>
	[TypeConverter(typeof(ExplorerItemConverter))]
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	public class ExplorerItem: System.ComponentModel.Component
	{
		private object		m_tag			= null;
		private int			m_imageIndex	= 0;
		private string		m_text;
		private bool		m_selected		= false;
		private string		m_toolTipText;

		internal Explorer	parent			= null;

		/// <summary>
		/// The image index defaults to 0, so the first image of the list is used unless set.
		/// </summary>
		public ExplorerItem()
		{
		}

		#region PublicProperties
		/// <summary>
		/// Get or set the tag of a ExplorerItem.
		/// </summary>
		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		/// <summary>
		/// Get or set the image index to display on the left the item.
		/// </summary>
		public int ImageIndex
		{
			get { return m_imageIndex; }
			set	
			{ 
				if ( m_imageIndex != value )
				{
					m_imageIndex = value;
					RaisePropertiesChanged();
				}
			}
		}

		/// <summary>
		/// Get or set the text to display.
		/// </summary>
		public string Text
		{
			get { return m_text; }
			set	
			{ 
				if ( m_text != value )
				{
					m_text = value;
					RaisePropertiesChanged();
				}
			}
		}

		/// <summary>
		/// Indicate if the item is selected.
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			// Raises ItemSelected only on the change to true, so the collection updates its
			// selection; clearing only raises PropertiesChanged.
			get { return m_selected; }
			set	
			{ 
				if ( m_selected != value )
				{
					m_selected = value;

					if ( m_selected )
					{
						RaiseItemSelected();
					}

					RaisePropertiesChanged();
				}
			}
		}

		/// <summary>
		/// Get or set the tooltip text.
		/// </summary>
		public string ToolTipText
		{
			get { return m_toolTipText; }
			set	
			{ 
				if ( m_toolTipText != value )
				{
					m_toolTipText = value;				
					RaisePropertiesChanged();
				}
			}
		}

		#endregion

		#region Events

		internal event EventHandler PropertiesChanged;
		internal event EventHandler ItemSelected;

		#endregion


		private void			RaisePropertiesChanged()
		{
			if ( PropertiesChanged != null )
				PropertiesChanged(this, EventArgs.Empty);
		}


		private void			RaiseItemSelected()
		{
			if ( ItemSelected != null )
				ItemSelected(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Collection of explorer Items
	/// </summary>
	public class ExplorerItemCollection: System.Collections.IList
	{
		private System.Collections.ArrayList	m_innerList			= null;
		private Explorer						explorer					= null;
		private ExplorerItem					m_selectedItem		= null;


		/// <summary>
		/// Default constructor disabled
		/// </summary>
		private ExplorerItemCollection()
		{
			m_innerList	= new System.Collections.ArrayList();
		}

		/// <summary>
		/// Main constructor
		/// </summary>
		/// <param name="parentControl">the parent control</param>
		internal ExplorerItemCollection(Explorer parentControl): this()
		{
			explorer = parentControl;
		}

		/// <summary>
		/// Get the selected item
		/// </summary>
		public ExplorerItem SelectedItem
		{
			get { return m_selectedItem; } 
		}


		#region IList Members
		#region Public methods
		/// <summary>
		/// Check if a Item is contained in the collection
		/// </summary>
		/// <param name="explorerItem">the item</param>
		/// <returns>true if contained, false otherwise</returns>
		public bool Contains(ExplorerItem explorerItem)
		{
			return m_innerList.Contains(explorerItem);
		}

		/// <summary>
		/// Remove an item from the collection
		/// </summary>
		/// <param name="explorerItem">the item to remove</param>
		public void Remove(ExplorerItem explorerItem)
		{
			m_innerList.Remove(explorerItem);
			Detach(explorerItem, true);
		}
		
		/// <summary>
		/// Get or set an item from the collection
		/// </summary>
		public ExplorerItem this[int index]
		{
			get	{ return (ExplorerItem)m_innerList[index]; }
			set	{ m_innerList[index] = value; }
		}

		/// <summary>
		/// Add an item to the collection
		/// </summary>
		/// <param name="explorerItem">the item to add</param>
		/// <returns>the item index position in the collection</returns>
		public int Add(ExplorerItem explorerItem)
		{
			int position = m_innerList.Add(explorerItem);
			Attach(explorerItem);
			return position;
		}

		/// <summary>
		/// Insert an item in the collection
		/// </summary>
		/// <param name="index">the position to insert the item at</param>
		/// <param name="explorerItem">the item to insert</param>
		public void Insert(int index, ExplorerItem explorerItem)
		{
			m_innerList.Insert(index, explorerItem);
			Attach(explorerItem);
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Clears the previous selection before taking the new one, keeping at most one selected
		/// item. The item must not be null.
		/// </summary>
		internal void SetSelectedItem(ExplorerItem explorerItem)
		{
			if ( m_selectedItem != null && m_selectedItem != explorerItem )
			{
				m_selectedItem.Selected = false;
			}

			m_selectedItem = explorerItem;
			// Setting Selected again raises ItemSelected, which calls back here; the inner call
			// sees the same item and Selected already true, so the recursion stops.
			m_selectedItem.Selected = true;
		}


		#endregion

		#region Private methods
		private void OnItemSelection(object sender, EventArgs e)
		{
			SetSelectedItem(sender as ExplorerItem);
		}

		/// <summary>
		/// Hooks an item only when it has no parent, so adding an item twice does not double its
		/// handler; layout is recalculated every time.
		/// </summary>
		private void Attach(ExplorerItem explorerItem)
		{
			if ( explorerItem.parent == null )
			{
				explorerItem.parent = explorer;
				explorerItem.ItemSelected += new EventHandler(OnItemSelection);
			}
			explorer.CalculateSize();
		}

		/// <summary>
		/// Forgets the selection if the removed item was selected, so SelectedItem never points at
		/// an item no longer in the list.
		/// </summary>
		private void Detach(ExplorerItem explorerItem, bool refresh)
		{
			if ( explorerItem.parent != null )
			{
				explorerItem.parent = null;

				if( explorerItem.Selected)
				{
					m_selectedItem = null;
				}
				explorerItem.ItemSelected -= new EventHandler(OnItemSelection);
			}
			
			if ( refresh )
				explorer.CalculateSize();
		}
		#endregion
		#endregion
		#region ICollectionImpl

		bool System.Collections.IList.Contains( object value )
		{
			return Contains(value as ExplorerItem);
		}

		/// <summary>
		/// Check if the collection is read only
		/// </summary>
		public bool IsReadOnly
		{
			get	{ return m_innerList.IsReadOnly; }
		}

		object System.Collections.IList.this[int index]
		{
			get { return this[index]; }
			set	{ this[index] = value as ExplorerItem; }
		}

		public void RemoveAt(int index)
		{
			Remove(this[index]);
		}

		void System.Collections.IList.Insert( int index, object value )
		{
			Insert(index, value as ExplorerItem);
		}

		void System.Collections.IList.Remove( object value )
		{
			Remove(value as ExplorerItem);
		}

		/// <summary>
		/// Detaches every item from its parent and handlers, clears the selection and recalculates
		/// the layout.
		/// </summary>
		public void Clear()
		{
			foreach ( ExplorerItem explorerItem in m_innerList )
				Detach(explorerItem, false);
			m_innerList.Clear();
			m_selectedItem = null;
			explorer.CalculateSize();
		}

		public int IndexOf(object value)
		{
			return m_innerList.IndexOf(value);
		}

		int System.Collections.IList.Add( object value )
		{
			return Add(value as ExplorerItem);
		}


		/// <summary>
		/// Check if the collection is fixed size
		/// </summary>
		public bool IsFixedSize
		{
			get	{ return m_innerList.IsFixedSize; }
		}

		/// <summary>
		/// Check if the collection is synchrone
		/// </summary>
		public bool IsSynchronized
		{
			get	{ return m_innerList.IsSynchronized; }
		}

		/// <summary>
		/// Get the count of items
		/// </summary>
		public int Count
		{
			get { return m_innerList.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_innerList.CopyTo(array, index);
		}

		/// <summary>
		/// Sync root
		/// </summary>
		public object SyncRoot
		{
			get	{ return m_innerList.SyncRoot; }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_innerList.GetEnumerator();
		}
		#endregion
	}
}
