/*
 * Serves this assembly's text resources: the static constructor registers the assembly with
 * ResourcePool, and each property fetches its string by a fixed id through GetString.
 */
using System.Reflection;
using Calbelia.StreamPoint.Base;


namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	public class Resources
	{
		#region Variables
		private static Assembly m_assembly;
		#endregion

		static Resources()
		{
			m_assembly = Assembly.GetAssembly(typeof(Resources));
            ResourcePool.Register(m_assembly);
		}
		
		public static string iTunesLibraryPlaylist 
		{
			get{return GetString("iTunesLibraryPlaylist");}
		}

		public static string iTunesLoginWindowCaptionRegex 
		{
			get{return GetString("iTunesLoginWindowCaptionRegex");}
		}

		public static string iTunesUpgradeWindowCaptionRegex 
		{
			get{return GetString("iTunesUpgradeWindowCaptionRegex");}
		}
	
        private static string GetString(string id)
		{
            // Relies on the static constructor having already registered m_assembly, which C#
            // guarantees before any property is read.
            return ResourcePool.GetResourceTable(m_assembly).GetString(id);
		}
	}
}
