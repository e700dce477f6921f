/*
 * Keeps one resource stack for this assembly, created when the type is first used and shared by
 * Manager and Base until Close disposes it.
 */
using System.Resources;
using System.Reflection;
using Calbelia.Resources;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Gives access to the resources of this assembly.
	/// </summary>
	public class Resources
	{
		private static Calbelia.Resources.ResourceStack m_stack;


		static Resources()
		{
			m_stack = new Calbelia.Resources.ResourceStack( Assembly.GetExecutingAssembly(), true);
		}

		public static void Close()
		{
			m_stack.Dispose();
		}

		public static IResourceTable Manager
		{
			get
			{
				return m_stack;
			}
		}

		public static IResourceTable Base
		{
			get
			{
				return m_stack.BaseTable;
			}
		}
	}
}
