using System.Collections;

namespace Calbelia.Collections
{
	/// <summary>
	/// Filters an item out when it matches a filter of Exclude, or when Include holds filters and
	/// none matches.
	/// </summary>
	public class CompoundFilter : IFilter
	{
		private ArrayList m_include = ArrayList.Synchronized(new ArrayList());
		private ArrayList m_exclude = ArrayList.Synchronized(new ArrayList());

		public IList Include
		{
			get { return m_include; }
		}

		public IList Exclude
		{
			get { return m_exclude; }
		}

		/// <summary>
		/// True when the item is filtered out.
		/// </summary>
		public bool Filter(object item)
		{
			foreach (IFilter filter in m_exclude.ToArray())
			{
				if (filter.Filter(item))
				{
					return true;
				}
			}
			object[] include = m_include.ToArray();
			if (include.Length == 0)
			{
				return false;
			}
			foreach (IFilter filter in include)
			{
				if (filter.Filter(item))
				{
					return false;
				}
			}
			return true;
		}
	}
}
