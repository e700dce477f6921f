using System;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	// Represents the Acceleration Algorithm to turn important instant speed delta into a 1 item move
	// A positive acceleration delta indicates a user action direction up.
	// A negative acceleration delta indicates a user action direction down.
	public struct MenuAccelerationFunction
	{
		/// <summary>
		/// Defaults used by CreateDefault; only C0 and C1 take effect.
		/// </summary>
		public const float C0Defaut = 3F;
		public const float C1Default = 0.1F;
		public const float C1MaxDefault = 50F;

		#region Private Members

		private float m_c0;
		private float m_c1;
		private float m_c1Max;

		#endregion

		#region Construction

		/// <summary>
		/// c1Max is ignored; C1Max is always 500, so CreateDefault does not yield C1MaxDefault.
		/// </summary>
		public MenuAccelerationFunction(float c0, float c1, float c1Max)
		{
			m_c0 = c0;
			m_c1 = c1;
			m_c1Max = 500;
		}

		public static MenuAccelerationFunction CreateDefault()
		{
			return new MenuAccelerationFunction( C0Defaut, C1Default, C1MaxDefault );  
		}
		#endregion

		#region Public Methods

		public override string ToString()
		{
			return String.Format("[MenuAccelerationFunction Delta = C0 + Min(C1 * MSum, C1Max): C0={0}, C1={1}, C1Max={2}]", C0, C1, C1Max);
		}
		#endregion

		#region Properties

		public float C0 { get { return m_c0; } }
		public float C1 { get { return m_c1; } }
		public float C1Max { get { return m_c1Max; } }															 
		#endregion

		#region Methods

		// Calculates the item delta to move up or down the menu.
		public int Delta(int mSup)
		{
			return Convert.ToInt32(C0 + Math.Min(C1 * mSup, C1Max));
		}

		#endregion
	}

}
