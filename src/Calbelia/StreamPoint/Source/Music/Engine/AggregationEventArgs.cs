/*
 * Carries the music library whose aggregation an event reports, with optional cancellation
 * arguments for that operation; both fields are readonly, set once, and every constructor funnels
 * into the two-argument one.
 */
using System;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Summary description for IMusicLibraryEventArgs.
	/// </summary>
	[Serializable]
	public class AggregationEventArgs : EventArgs
	{
		#region Class attributes
		#endregion Class attributes

		#region Class properties
		#endregion Class properties

		#region Attributes

		public readonly IMusicLibrary Library;
		public readonly Calbelia.OperationCanceledEventArgs OperationCanceledEventArgs;

		#endregion //Attributes
		
		#region Constructor

		/// <summary>
		/// Not callable from outside; it would leave both fields null.
		/// </summary>
		private AggregationEventArgs()
		 : this(null, null)
		{
		}

		public AggregationEventArgs(IMusicLibrary library)
		 : this(library, null)
		{
		}

		public AggregationEventArgs(IMusicLibrary library, OperationCanceledEventArgs e)
		{
			Library = library;
			OperationCanceledEventArgs = e;
		}
		#endregion //Constructor

		#region Overridden methods

		/// <summary>
		/// ToString method
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Writes the type name, the library Id and the cancellation text, which is empty when
			// no cancellation arguments were given; Library.Id is read directly.
			return string.Format("[{0}: Library={1}, E={2}]",GetType().Name, Library.Id, (OperationCanceledEventArgs==null?"":OperationCanceledEventArgs.ToString()));
		}
		#endregion Overridden methods
	} //class AggregationEventArgs

} //namespace Calbelia.StreamPoint.Source.Music.Engine
