/*
 * Stands in for an iTunes track list in tests. Tracks are appended with Add and kept in an
 * ArrayList in insertion order. GetEnumerator, Count and the two lookup methods record an
 * ExecutionStep; Add and the indexer do not.
 */
using System;
using System.Collections;
using Calbelia.Testing;
using iTunesLib;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	public class MockITTrackCollection : AbstractMock, IITTrackCollection
	{
		#region Attributes

		ArrayList m_tracks;
		int m_count;

		#endregion

		#region Callbacks Definitions

		public delegate IITTrack get_ItemByPlayOrderDelegate(int Index);
		get_ItemByPlayOrderDelegate m_get_ItemByPlayOrderCallBack = null;

		public delegate IITTrack get_ItemByNameDelegate(string Name);
		get_ItemByNameDelegate m_get_ItemByNameCallBack = null;

		#endregion

		public MockITTrackCollection()
		{
			m_tracks = new ArrayList();
		}

		#region Methods

		public IEnumerator GetEnumerator()
		{
			AddExecutionStep(new ExecutionStep("GetEnumerator"));

			return m_tracks.GetEnumerator();
		}

		public get_ItemByPlayOrderDelegate get_ItemByPlayOrderCallBack
		{ set { this.m_get_ItemByPlayOrderCallBack = value; } }

		/// <summary>
		/// Runs the callback if one is set, but returns null whatever it yields, so lookups by play
		/// order or by name never return a stored track.
		/// </summary>
		public IITTrack get_ItemByPlayOrder(int Index)
		{
			AddExecutionStep(new ExecutionStep("get_ItemByPlayOrder", Index));

			if ( m_get_ItemByPlayOrderCallBack != null )
			{ m_get_ItemByPlayOrderCallBack(Index); }

			return null;
		}

		public get_ItemByNameDelegate get_ItemByNameCallBack
		{ set { this.m_get_ItemByNameCallBack = value; } }

		public IITTrack get_ItemByName(string Name)
		{
			AddExecutionStep(new ExecutionStep("get_ItemByName", Name));

			if ( m_get_ItemByNameCallBack != null )
			{ m_get_ItemByNameCallBack(Name); }

			return null;
		}

		#endregion

		#region Properties

		public IITTrack this[int Index]
		{
			// Reads straight from the list using the index as given; an element that is not an
			// IITTrack yields null. The setter ignores its value.
			get	{return (m_tracks[Index] as IITTrack); }
			set	{ }
		}


		public int Count
		{
			// The count comes from the list, so it grows with each Add.
			get	{ AddExecutionStep(new ExecutionStep("get_Count")); return m_tracks.Count; }
			set	{ m_count = value; }
		}

		#endregion

		#region OperationsToAddTracks

		public void Add(IITTrack track)
		{
			m_tracks.Add(track);
		}

		#endregion

	}
}
