using System;
using System.Reflection;
using System.Resources;

namespace Calbelia.Resources
{
	/// <summary>
	/// The string tables of an assembly (its ".Resources.resources" resources) held for one owner,
	/// with its own case rule; BaseTable is the assembly's shared table.
	/// </summary>
	public class ResourceStack : ResourceTable, IDisposable
	{
		private Assembly m_assembly;
		private bool m_ignoreCase;

		public ResourceStack(Assembly assembly, bool ignoreCase) : base(assembly)
		{
			m_assembly = assembly;
			IgnoreCase = ignoreCase;
		}

		/// <summary>Whether names are looked up without regard to case.</summary>
		public bool IgnoreCase
		{
			get { return m_ignoreCase; }
			set
			{
				m_ignoreCase = value;
				foreach (ResourceManager manager in Managers)
					manager.IgnoreCase = value;
			}
		}

		/// <summary>The table of the assembly, shared by every caller.</summary>
		public IResourceTable BaseTable
		{
			get { return ResourceTable.Get(m_assembly); }
		}

		/// <summary>Releases the resource sets read so far.</summary>
		public void Dispose()
		{
			foreach (ResourceManager manager in Managers)
				manager.ReleaseAllResources();
		}
	}
}
