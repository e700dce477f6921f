/*
 * Supplies the Musicmatch code with strings by id from this assembly's resource table, which the
 * static constructor registers with ResourcePool before any lookup.
 */
using System.Reflection;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	public class Resources
	{
		private static Assembly m_assembly;

		static Resources()
		{
			m_assembly = Assembly.GetAssembly(typeof(Resources));
			ResourcePool.Register(m_assembly);
		}

		public static string MusicMatchLoginWindowCaptionRegex
		{
			get { return GetString("MusicMatchLoginWindowCaptionRegex"); }
		}

		private static string GetString(string id)
		{
			return ResourcePool.GetResourceTable(m_assembly).GetString(id);
		}
	}
}
