using System;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for Query.
	/// </summary>
	public class Query
	{
		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Query"/> class.
		/// </summary>
		public Query(): this(string.Empty, string.Empty)
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Query"/> class.
		/// </summary>
		public Query(string filter): this(filter, string.Empty)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Query"/> class.
		/// </summary>
		public Query(string filter, string sort)
		{
			// Null values are accepted and show up as empty in ToString.
			m_filter = filter;
			m_sort = sort;
		}
		#endregion // Constructors / Destructor

		#region Properties

		/// <summary>
		/// Returns a new instance on each call, so changing it never affects other users of Empty.
		/// </summary>
		public static Query Empty
		{
			get { return new Query(); }
		}

		public string Filter
		{
			get { return m_filter; }
			set { m_filter = value; }
		}

		public string Sort
		{
			get { return m_sort; }
			set { m_sort = value; }
		}

		#endregion // Properties

		#region Overwriten object methods

		/// <summary>
		/// Converts the query to a string representation.
		/// </summary>
		/// <returns> The query in a string format </returns>
		public override String ToString()
		{
			// Uses the runtime type name, so subclasses appear under their own name.
			return String.Format("[{0}: Filter={1}, Sort={2}]", GetType().Name, Filter, Sort);
		}

		#endregion // Overwriten object methods
		#region Member Variables

		private string m_filter;

		private string m_sort;
		#endregion // Member Variables
		
	}
}
