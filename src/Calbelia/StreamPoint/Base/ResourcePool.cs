using System.Collections;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Windows.Forms;
using Calbelia.Resources;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Hold references to all resource tables in the application domain
	/// </summary>
	public class ResourcePool
	{
		#region Member variables

		/// <summary>
		/// A table to hold all resource tables.
		/// </summary>
		private static Hashtable m_resourceTables;

		#endregion

		#region Constructor
		
		/// <summary>
		/// Static constructor
		/// </summary>
		static ResourcePool()
		{
			// A static Hashtable shared by the whole application domain. Only single-writer access
			// is supported without extra locking.
			m_resourceTables = new Hashtable();
		}

		/// <summary>
		/// Private constructor (Singleton)
		/// </summary>
		private ResourcePool() {}		
		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Clears out the resource pool.
		/// </summary>
		public static void Reset()
		{
			m_resourceTables.Clear();
		}
		
		/// <summary>
		/// Registers the resource assembly.
		/// </summary>
		/// <param name="assembly"> Resource assembly</param>
		public static void Register (Assembly assembly)
		{
			// Keyed by the assembly's simple name. A second registration with the same name is
			// ignored, even if it is a different assembly.
			if (!m_resourceTables.ContainsKey(assembly.GetName().Name))
			{
				m_resourceTables[assembly.GetName().Name] = ResourceTable.Get(assembly);
			}
		}

		/// <summary>
		/// Gets the resource table for the specified resource.
		/// </summary>
		/// <param name="assemblyName"> Name of the resource assembly </param>
		/// <returns> The requested resource table </returns>
		/// <exception cref="ArgumentNullException">Raised if invalid <paramref name="assemblyName" />.</exception>
		/// <exception cref="ApplicationException">Raised if no resources for the specified assembly.</exception>
		public static IResourceTable GetResourceTable(string assemblyName)
		{
			IResourceTable table = (IResourceTable) m_resourceTables[assemblyName];
			
			// A missing entry throws ApplicationException instead of returning null.
			Require.IsNotNull(table, "table", string.Format("No resources for assembly {0}", assemblyName), typeof (System.ApplicationException));
			return table;
		}

		/// <summary>
		/// Gets the resource table for the specified resource.
		/// </summary>
		/// <param name="assembly"> Resource assembly</param>
		/// <returns> The requested resource table </returns>
		public static IResourceTable GetResourceTable(Assembly assembly)
		{
			return GetResourceTable(assembly.GetName().Name);
		}

		#endregion // Methods

	}
}
