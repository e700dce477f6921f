/*
 * Holds three read-only menu acceleration settings: whether acceleration is enabled, plus the
 * scrolling time and scrolling speed thresholds, all fixed by the public constructor.
 */
using System;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal class MenuAccelerationConfiguration
	{
		#region Members

		private bool		m_enabled;
		private TimeSpan	m_goFastThresholdScrollingTime;
		private float		m_goFastThresholdScrollingSpeed;

		#endregion

		public MenuAccelerationConfiguration( bool enabled, TimeSpan goFastThresholdScrollingTime, float goFastThresholdScrollingSpeed )
		{
			m_enabled						= enabled;
			m_goFastThresholdScrollingTime	= goFastThresholdScrollingTime;
			m_goFastThresholdScrollingSpeed = goFastThresholdScrollingSpeed;
		}

		#region Properties

		/// <summary>
		/// The parameterless constructor is private, so callers must supply every setting.
		/// </summary>
		private MenuAccelerationConfiguration ()
		{
		}

		public bool Enabled							{ get { return m_enabled; } }
		public TimeSpan GoFastThresholdScrollingTime{ get { return m_goFastThresholdScrollingTime; } }
		public float GoFastThresholdScrollingSpeed	{ get { return m_goFastThresholdScrollingSpeed; } }

		#endregion

	}
}
