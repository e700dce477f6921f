/*
 * Carries the aggregation mode before and after a change as two public fields; the private
 * parameterless constructor means callers must supply both modes.
 */
using System;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Summary description for AggregationModeChangedEventArgs.
	/// </summary>
	public class AggregationModeChangedEventArgs : EventArgs
	{
		public AggregationMode OldMode ;
		public AggregationMode NewMode ;

		private AggregationModeChangedEventArgs()
		{
		}

		public AggregationModeChangedEventArgs(AggregationMode oldMode, AggregationMode newMode)
		{
			OldMode = oldMode;
			NewMode = newMode;
		}
	}
}
