using System;
using System.Text.RegularExpressions;

namespace Calbelia.StreamPoint
{
	/// <summary>
	/// An implementation of INameFilter that supports Regular Expressions.
	/// </summary>
	public class RegexNameFilter : INameFilter
	{
		private System.Collections.ArrayList m_filteredNamesRegex;
		private RegexOptions m_regexOptions;

		/// <summary>
		/// Initializes a new instance of the RegexNameFilter class.
		/// </summary>
		public RegexNameFilter(string[] filteredNamesRegex, bool caseSensitive)
		{
			// Convert the filteredNames array into an arraylist
			m_filteredNamesRegex = new System.Collections.ArrayList(filteredNamesRegex);

			// Compiled speeds up each match; patterns are unanchored, so "cam" also matches
			// "webcam1" unless ^ and $ are used.
			m_regexOptions = RegexOptions.Compiled | (caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
		}

		/// <seealso cref="Calbelia.StreamPoint.INameFilter.Filter"/>
		public bool Filter(string name)
		{
			foreach(string filteredNameRegex in m_filteredNamesRegex)
			{
				// test the input only with filteredNamesRegex
				if(Regex.Match(name, filteredNameRegex, m_regexOptions).Success)
					return true;
			}
			return false;
		}

		/// <seealso cref="Calbelia.StreamPoint.INameFilter.Add"/>
		public void Add(string filteredNameRegex)
		{
			m_filteredNamesRegex.Add(filteredNameRegex);
		}

        /// <summary>
        /// Log used for tracing events
        /// </summary>
        [NonSerialized] static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
	}
}
