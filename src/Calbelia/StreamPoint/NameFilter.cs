using System;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint
{

	/// <summary>
	/// An implementation of INameFilter that supports string names.
	/// </summary>
	public class NameFilter : INameFilter
	{
		private System.Collections.ArrayList m_filteredNames;
		private bool m_caseSensitive;

		/// <summary>
		/// Initializes a new instance of the NameFilter class. A case insensitive name filter is created when the
		/// caseSensitive parameter is false.
		/// </summary>
		public NameFilter(string[] filteredNames, bool caseSensitive)
		{
			// Convert to arraylist
			m_filteredNames = new System.Collections.ArrayList(filteredNames);
			m_caseSensitive = caseSensitive;
		}

		/// <seealso cref="Calbelia.StreamPoint.INameFilter.Filter"/>
		public bool Filter(string name)
		{
			foreach(string filteredName in m_filteredNames)
			{
				// The third argument is ignoreCase, hence the negation of m_caseSensitive.
				if (0 == String.Compare(name, filteredName, ! m_caseSensitive))
				{
					Log.Verbose("Filtered {0}", name);
					return true;
				}
			}
			Log.Verbose("Not Filtered {0}", name);
 			return false;
		}

		/// <seealso cref="Calbelia.StreamPoint.INameFilter.Add"/>
		public void Add(string filteredName)
		{
			m_filteredNames.Add(filteredName);
		}

        /// <summary>
        /// Log used for tracing events
        /// </summary>
        [NonSerialized] static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
	}
}
