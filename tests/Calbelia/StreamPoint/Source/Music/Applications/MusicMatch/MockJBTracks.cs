/*
 * Keeps tracks in an ArrayList that only Add fills, and handles Count and element reads the same
 * way MockJBPlaylists does, logging each read as an ExecutionStep. Sort, ToXML and XMLIndex each
 * run an optional delegate that the test supplies before logging a step. Without a delegate, Sort
 * does nothing more and both XML methods return null.
 */
using System;
using System.Collections;

using DirectorLib;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// This mock class does not implement mock expectations yet. It has been coded manually.
	/// </summary>
	public class MockJBTracks : AbstractMock, CTracks, ITracks
	{
		private ArrayList tracks_;

		#region Constructors

		public MockJBTracks()
		{
			tracks_ = new ArrayList();
		}

		#endregion

		/// <summary>
		/// Sort never reorders tracks_, so only the callback can act on the requested sort type.
		/// </summary>
		public void Sort(mmSortType SortType)
		{
			if(sortMmSortTypeCallBack_ != null)
			{
				sortMmSortTypeCallBack_(SortType);
			}
			ExecutionStep sortMmSortTypeExecutionStep = new ExecutionStep("Sort", new object[] { SortType });
			AddExecutionStep(sortMmSortTypeExecutionStep);
		}
		
		public delegate void SortMmSortTypeDelegate(mmSortType SortType);

		private SortMmSortTypeDelegate sortMmSortTypeCallBack_ = null;

		public SortMmSortTypeDelegate SortMmSortTypeCallBack
		{
			set
			{
				sortMmSortTypeCallBack_ = value;
			}
		}
		
		/// <summary>
		/// With no callback, null is returned and also logged as the step's result.
		/// </summary>
		public IXMLDOMDocument ToXML(int Start, int Count)
		{
			IXMLDOMDocument result = null; 
			if(toXMLIntIntCallBack_ != null)
			{
				result = toXMLIntIntCallBack_(Start, Count);
			}
			ExecutionStep toXMLIntIntExecutionStep = new ExecutionStep("ToXML", new object[] { Start, Count }, result);
			AddExecutionStep(toXMLIntIntExecutionStep);
			return result;
		}

		public delegate IXMLDOMDocument ToXMLIntIntDelegate(int Start, int Count);

		private ToXMLIntIntDelegate toXMLIntIntCallBack_ = null;

		public ToXMLIntIntDelegate ToXMLIntIntCallBack
		{
			set
			{
				toXMLIntIntCallBack_ = value;
			}
		}
		
		/// <summary>
		/// XMLIndex takes no arguments, so it logs an empty argument array and keeps the same step
		/// shape as ToXML.
		/// </summary>
		public IXMLDOMDocument XMLIndex()
		{
			IXMLDOMDocument result = null;
			if(xMLIndexCallBack_ != null)
			{
				result = xMLIndexCallBack_(); 
			}
			ExecutionStep xMLIndexExecutionStep = new ExecutionStep("XMLIndex", new object[0], result);
			AddExecutionStep(xMLIndexExecutionStep);
			return result;
		}
		
		public delegate IXMLDOMDocument XMLIndexDelegate();

		private XMLIndexDelegate xMLIndexCallBack_ = null;

		public XMLIndexDelegate XMLIndexCallBack
		{
			set
			{
				xMLIndexCallBack_ = value;
			}
		}

		#region Properties

		/// <summary>
		/// The count comes from the list, and assignments are ignored.
		/// </summary>
		public int Count
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Count", tracks_.Count));
				return tracks_.Count;
			}
			set{}
		}
		
		/// <summary>
		/// Indexes outside 0..Count-1 make ArrayList throw ArgumentOutOfRangeException before any
		/// step is logged. A stored element that is not a CTrack reads as null.
		/// </summary>
		public CTrack this[int nIndex]
		{
			set
			{
				tracks_[nIndex] = value;
			}
			get
			{
				ExecutionStep cTrackExecutionStep = new ExecutionStep("get_Item", new object[] { nIndex }, tracks_[nIndex]);
				AddExecutionStep(cTrackExecutionStep);
				return tracks_[nIndex] as CTrack;
			}
		}

		/// <summary>
		/// Returns the same element as the indexer but logs under "get_Track" instead of
		/// "get_Item".
		/// </summary>
		public CTrack get_Track(int nIndex)
		{
			ExecutionStep cTrackExecutionStep = new ExecutionStep("get_Track", new object[] { nIndex }, tracks_[nIndex]);
			AddExecutionStep(cTrackExecutionStep);
			return tracks_[nIndex] as CTrack;
		}

		#endregion

		/// <summary>
		/// Appends the ITrack without logging, so a test can populate the list before exercising
		/// the code.
		/// </summary>
		public void Add(ITrack track)
		{
			tracks_.Add(track);
		}
	}
}
