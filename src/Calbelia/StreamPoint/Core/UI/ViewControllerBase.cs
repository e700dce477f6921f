/*
 * Keeps views in a list sorted by an integer index and walks them with one shared cursor. Attach
 * inserts by index, Detach removes the first matching view, GetFirst rewinds the cursor to the
 * start, and GetNext and GetPrevious step it one place.
 */
namespace Calbelia.StreamPoint.Core.UI
{
	using System;
	using System.Collections;

	/// <summary>
	/// Summary description for ViewController.
	/// </summary>
	public abstract class ViewControllerBase : IViewController
	{
		protected Calbelia.Diagnostics.Log.Log m_log;

		public ViewControllerBase()
		{
			m_log = new Calbelia.Diagnostics.Log.Log();
		}

		private int currentIndex = 0;
		private ArrayList m_views = new ArrayList();
		/// <summary>
		/// Uses Count + 1 as the index. With views at 1 and 10, this gives 3, so the new view lands
		/// between them rather than at the end.
		/// </summary>
		public void Attach( ViewBase view ) { this.Attach( view, m_views.Count + 1 ); }
		public virtual void Attach( ViewBase view, int index )
		{
			int copyInitializationIndex = -1;
			for ( int j = 0; j < m_views.Count; j ++ )
			{
				ViewIndexPair viewIndexPair = (ViewIndexPair) m_views[ j ];
				// The loop stops at the first strictly larger index, so views with equal indexes
				// stay in the order they were attached.
				if ( viewIndexPair.index > index )
				{
					copyInitializationIndex = j;
					break;
				}
			}
			if ( copyInitializationIndex == -1 )
				this.m_views.Add( new ViewIndexPair( view, index ) );
			else 
				this.m_views.Insert( copyInitializationIndex, new ViewIndexPair( view, index ) );
		}
		public virtual void Detach( ViewBase view )
		{
			for ( int j = 0; j < m_views.Count; j ++ )
			{
				if ( ((ViewIndexPair) m_views[ j ]).view == view )
				{
					m_views.RemoveAt( j );
					return;
				}
			}
		}
		public virtual ViewBase GetFirst() 
		{ 
			if ( m_views.Count > 0 )
			{
				currentIndex = 0;
				return ((ViewIndexPair)m_views[ currentIndex ]).view;
			}
			return null; 
		}
		public virtual ViewBase GetNext() 
		{ 
			if ( (currentIndex + 1) < m_views.Count )
				return ((ViewIndexPair)m_views[ ++currentIndex ]).view;
			return null; 
		}
		public virtual ViewBase GetPrevious() 
		{ 
			if ( (m_views.Count > 0) && ((currentIndex - 1) >= 0) )
				return ((ViewIndexPair)m_views[ --currentIndex]).view;
			return null; 
		}
		public ArrayList GetAll() 
		{ 
			ArrayList tmp = new ArrayList();
			foreach(ViewIndexPair temp in this.m_views) tmp.Add(temp.view);
			return tmp;
		}
	}
}
