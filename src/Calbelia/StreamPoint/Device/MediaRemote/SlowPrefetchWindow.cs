using System;
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// The items around the selected one whose pages slow prefetching keeps loaded: HalfSize items
	/// above and below MediumIndex, clamped to the list. Passing a threshold (half way between the
	/// middle and an end) slides the window by half its size, so the old half on that side becomes
	/// the other half.
	/// </summary>
	internal sealed class SlowPrefetchWindow
	{
		#region Private members
		private const int HalfSize = 30;
		private const int ThresholdDistance = HalfSize / 2;

		private int m_itemCount;
		private int m_lowIndex;
		private int m_mediumIndex;
		private int m_highIndex;
		#endregion

		#region Construction
		public SlowPrefetchWindow(IMenuItem menuItem)
		{
			m_itemCount = menuItem.Parent.Items.Count;
			Center(menuItem.Index);
		}
		#endregion

		#region Properties
		public int LowIndex       { get { return m_lowIndex; } }
		public int MediumIndex    { get { return m_mediumIndex; } }
		public int HighIndex      { get { return m_highIndex; } }
		public int LowThreshold   { get { return m_mediumIndex - ThresholdDistance; } }
		public int HighThreshold  { get { return m_mediumIndex + ThresholdDistance; } }
		#endregion

		#region Methods
		public void SlideUp()
		{
			Center(m_mediumIndex - HalfSize);
		}

		public void SlideDown()
		{
			Center(m_mediumIndex + HalfSize);
		}

		public override string ToString()
		{
			return String.Format("[SlowPrefetchWindow: Low={0}, Medium={1}, High={2}]", m_lowIndex, m_mediumIndex, m_highIndex);
		}

		private void Center(int mediumIndex)
		{
			m_mediumIndex = Math.Max(0, Math.Min(mediumIndex, m_itemCount - 1));
			m_lowIndex = Math.Max(0, m_mediumIndex - HalfSize);
			m_highIndex = Math.Min(m_itemCount - 1, m_mediumIndex + HalfSize);
		}
		#endregion
	}
}
