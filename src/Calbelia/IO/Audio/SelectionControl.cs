using System;
using Calbelia.Stubs.Audio;

namespace Calbelia.IO.Audio
{
	/// <summary>
	/// Chooses the preferred audio device of a kind; the choice takes effect on Commit.
	/// </summary>
	public class SelectionControl
	{
		private MixerObjectType m_objectType;
		private int m_index = -1;

		public void SelectDevice(MixerObjectType objectType, int objectIndex)
		{
			m_objectType = objectType;
			m_index = objectIndex;
		}

		/// <summary>
		/// Selects the device after the given one, the first after the last.
		/// </summary>
		public void SelectNextDevice(MixerObjectType objectType, int objectIndex)
		{
			int count = WinMM.GetDeviceCount(objectType);
			SelectDevice(objectType, count == 0 ? -1 : (objectIndex + 1) % count);
		}

		public void Commit()
		{
			if (m_index < 0)
			{
				return;
			}
			WinMM.SetPreferredDevice(m_objectType, m_index);
		}
	}
}
