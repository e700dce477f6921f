/*
 * Stands in for one playlist. Name, Count and a single track slot are plain fields that the test
 * sets, and each read is logged as an ExecutionStep through the inherited AddExecutionStep. ToXML
 * defers to an optional delegate and logs its two arguments together with the result.
 */
using DirectorLib; 
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// This mock class does not implement mock expectations yet. It has been coded manually.
	/// </summary>
	public class MockJBPlaylist : AbstractMock, CPlaylist, IPlaylist
	{
		#region Methods

		/// <summary>
		/// With no callback the result stays null, so null is both returned and logged as the
		/// step's result.
		/// </summary>
		public IXMLDOMDocument ToXML(int nStart, int Count)
		{
			IXMLDOMDocument result = null;
			if(toXMLIntIntCallBack_ != null)
			{
				result = toXMLIntIntCallBack_(nStart, Count);
			}
			ExecutionStep toXMLIntIntExecutionStep = new ExecutionStep("ToXML", new object[] { nStart, Count }, result);
			AddExecutionStep(toXMLIntIntExecutionStep);
			return result;
		}

		public delegate IXMLDOMDocument ToXMLIntIntDelegate(int nStart, int Count);
		private ToXMLIntIntDelegate toXMLIntIntCallBack_ = null;

		public ToXMLIntIntDelegate ToXMLIntIntCallBack
		{
			set
			{
				toXMLIntIntCallBack_ = value;
			}
		}

		#endregion

		#region Properties

		private string name_;
		public string Name
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Name", name_));
				return name_;
			}
			set
			{
				name_ = value;
			}
		}
		
		/// <summary>
		/// Count is stored on its own and is not tied to the track slot, so a test can report any
		/// count.
		/// </summary>
		private int count_;
		public int Count
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Count", count_));
				return count_;
			}
			set
			{
				count_ = value;
			}
		}
		
		/// <summary>
		/// Only one track is held. The indexer setter overwrites it whatever the index, and every
		/// index reads it back; for example, setting [0] and then reading [5] returns that track
		/// and logs ("get_Item", [5]).
		/// </summary>
		private CTrack itemCTrackInt_;
		public CTrack this[int index]
		{
			set
			{
				itemCTrackInt_ = value;
			}
			get
			{
				ExecutionStep itemCTrackIntExecutionStep = new ExecutionStep("get_Item", new object[] { index }, itemCTrackInt_);
				AddExecutionStep(itemCTrackIntExecutionStep);
				return itemCTrackInt_;
			}
		}

		/// <summary>
		/// Returns the same stored track as the indexer but logs under "get_Track", so a test can
		/// see which accessor was used.
		/// </summary>
		public CTrack get_Track(int index)
		{
			ExecutionStep itemCTrackIntExecutionStep = new ExecutionStep("get_Track", new object[] { index }, itemCTrackInt_);
			AddExecutionStep(itemCTrackIntExecutionStep);
			return itemCTrackInt_;
		}

		#endregion

	}
}
