using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Calbelia.Resources
{
	/// <summary>
	/// The string tables of an assembly: every embedded resource whose name ends with
	/// ".Resources.resources" (the .resx beside each part's Resources class), searched in turn.
	/// </summary>
	public class ResourceTable : IResourceTable
	{
		private const string Suffix = ".Resources.resources";
		private static Hashtable s_tables = Hashtable.Synchronized(new Hashtable());

		private ArrayList m_managers = new ArrayList();

		protected ResourceTable(Assembly assembly)
		{
			foreach (string name in assembly.GetManifestResourceNames())
				if (name.EndsWith(Suffix))
					m_managers.Add(new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly));
		}

		/// <summary>The table of the assembly, made once.</summary>
		public static ResourceTable Get(Assembly assembly)
		{
			lock (s_tables.SyncRoot)
			{
				ResourceTable table = s_tables[assembly] as ResourceTable;
				if (table == null)
				{
					table = new ResourceTable(assembly);
					s_tables[assembly] = table;
				}
				return table;
			}
		}

		/// <summary>The string of that name, or null where no table holds it.</summary>
		public string GetString(string name)
		{
			return GetObject(name) as string;
		}

		/// <summary>The resource of that name in the current UI culture, or null.</summary>
		public object GetObject(string name)
		{
			foreach (ResourceManager manager in m_managers)
			{
				object value = manager.GetObject(name, CultureInfo.CurrentUICulture);
				if (value != null)
					return value;
			}
			return null;
		}

		/// <summary>The string of that name in the given culture, or null where no table holds it.</summary>
		public string GetString(string name, CultureInfo culture)
		{
			foreach (ResourceManager manager in m_managers)
			{
				string value = manager.GetString(name, culture);
				if (value != null)
					return value;
			}
			return null;
		}

		/// <summary>The resource managers searched, in turn.</summary>
		protected ArrayList Managers
		{
			get { return m_managers; }
		}
	}
}
