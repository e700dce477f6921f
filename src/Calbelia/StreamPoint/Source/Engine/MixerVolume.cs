/*
 * Adapts one mixer line's volume and mute controls to IVolume, turning device errors into log
 * warnings and fallback values. Both controls are looked up once in the constructor. If either
 * lookup throws DeviceException, CanChange becomes false and the property accessors fall back to
 * fixed values.
 */
using System;
using Calbelia;
using Calbelia.IO;
using Calbelia.Diagnostics.Log;
using Calbelia.IO.Audio;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class MixerVolume : IVolume
	{
		#region Constants
		private static Log Log = new Log();
		#endregion

		private IMixerLine			m_line;
		private IMixerControl		m_volumeControl;
		private IMixerControl		m_muteControl;
		private bool				m_canChange;

		public MixerVolume(IMixerLine line)
		{
			m_line = line;
			m_canChange = true;
			try
			{			
				// If the volume lookup succeeds but the mute lookup throws, the volume control is
				// kept even though CanChange is false.
				m_volumeControl = m_line[MixerControlType.VolumeControl];
				m_muteControl = m_line[MixerControlType.MuteControl];
			}
			catch (DeviceException)
			{
				Log.LogWarning("MixerVolume control is not accessible");
				m_canChange = false;
			}
		}

		#region IVolume Members
		public int Level
		{
			set
			{
				try
				{
					// Without a volume control the setter does nothing and the getter below
					// reports Maximum.
					if (m_volumeControl == null)
						return;
					// Values above Maximum are clamped, so 70000 is written as 65535.
					m_volumeControl.Value = Math.Min(value, Maximum);
				}
				catch (DeviceNotAvailableException error)
				{
					Log.Warning(error);
				}
			}
			get
			{
				try
				{
					if (m_volumeControl == null)
						return Maximum;
					return m_volumeControl.Value;
				}
				catch (DeviceNotAvailableException error)
				{
					Log.Warning(error);
					// A device that has gone away reads as full volume, and below as unmuted.
					return Maximum;
				}
			}
		}

		public bool CanChange{get{return m_canChange;}}

		public int Maximum{get{return 65535;}}

		public bool Mute
		{
			set
			{
				try
				{
					if (m_muteControl == null)
						return;
					// Mute is stored as 1 for true and 0 for false, and any nonzero value reads
					// back as true.
					m_muteControl.Value = Convert.ToInt32(value);
				}
				catch (DeviceNotAvailableException error)
				{
					Log.Warning(error);
				}
			}

			get
			{
				try
				{
					if (m_muteControl == null)
						return false;
					return Convert.ToBoolean(m_muteControl.Value);
				}
				catch (DeviceNotAvailableException error)
				{
					Log.Warning(error);
					return false;
				}
			}
		}

		public string VolumeName
		{
			get
			{
				try
				{
					return m_line.Name;
				}
				catch (DeviceNotAvailableException error)
				{
					Log.Warning(error);
					// An unavailable line gives an empty name rather than an exception.
					return string.Empty;
				}
			}
		}
		#endregion
	}
}
