/*
 * Wraps one music file configuration, exposing its type, a read/write enabled flag and a lazily
 * built collection of preferred player ids.
 */
using System;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	using Diagnostics.DesignByContract;
	using Calbelia.StreamPoint.Source.Music.Applications.Core;

	public class MusicFile : IMusicFile
	{
		private IMusicFileConfiguration m_configuration;
		private IMusicApplicationIdCollection m_preferedPlayers;

		public MusicFile(IMusicFileConfiguration configuration)
		{
			m_configuration = configuration;
		}

		#region Overriden Object Methods
		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(obj, null))
			{
				return false;
			}

			IMusicFile music = obj as IMusicFile;

			if (music == null)
			{
				return false;
			}
			// Two music files are equal when their Type strings match, compared case-sensitively,
			// whichever configuration instances they wrap.
			return this.Type.Equals(music.Type);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region IMusicFile Members

		public string Type
		{
			get { return m_configuration.Type; }
		}

		public bool Enabled
		{
			get { return m_configuration.Enabled; }
			set { m_configuration.Enabled = value; }
		}

		public IMusicApplicationIdCollection PreferedPlayers
		{
			get
			{
				// Built from the configuration on first access, and later calls return that same
				// instance.
				if (m_preferedPlayers == null)
				{
					m_preferedPlayers = new MusicApplicationIdCollection(m_configuration.PreferedPlayerConfigurations);
				}
				return m_preferedPlayers;
			}
		}
		#endregion
	}
}
