/*
 * Static accessors for the localized placeholder names for an unknown artist, album or genre and
 * for various artists, read from this assembly's resource table.
 */
using System.Resources;
using System.Reflection;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public class Resources
	{
		// ShowSource Strings References
		public static string UnknownArtist
		{
			get 
			{ 
				return GetString("UnknownArtist");
			}
		}

		// ShowSource Strings References
		public static string UnknownAlbum
		{
			get 
			{ 
				return GetString("UnknownAlbum");
			}
		}

		// ShowSource Strings References
		public static string VariousArtists
		{
			get 
			{ 
				return GetString("VariousArtists");
			}
		}

		// ShowSource Strings References
		public static string UnknownGenre
		{
			get 
			{ 
				return GetString("UnknownGenre");
			}
		}
		
		static private Assembly m_assembly;
		/// <summary>
		/// Runs once before first use and registers the assembly so that GetString can find its
		/// table.
		/// </summary>
		static Resources()
		{
			m_assembly = Assembly.GetAssembly(typeof(Resources));
			ResourcePool.Register(m_assembly);
		}

		static private string GetString(string id)
		{
			// Looks up the id in the table registered for this assembly.
			return ResourcePool.GetResourceTable(m_assembly).GetString(id);
		}
	}
}
