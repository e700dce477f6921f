#if DEBUG

using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;


using System;
using Calbelia.Testing;



namespace Calbelia.StreamPoint.Source.Music.Engine
{
    /// <summary>
    /// Auto-generated mock for Calbelia.StreamPoint.Source.Music.Engine.ILibraryConfiguration
    /// </summary>
	public class MockLibraryConfiguration
		:
		AbstractMock, IMock, ILibraryConfiguration
	{
		private System.Boolean radiosAggregationEnabled_ = default(System.Boolean);
		public System.Boolean RadiosAggregationEnabled
		{
			set
			{
				const string MethodName = "set_RadiosAggregationEnabled";
				object[] methodParameters = {
					value
				};
				base.AddExecutionStep( new ExecutionStep( MethodName, methodParameters ) );
				radiosAggregationEnabled_ = value;
			}
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_RadiosAggregationEnabled", radiosAggregationEnabled_ ) );
				return radiosAggregationEnabled_;
			}
		}
		private System.Boolean playlistsAggregationEnabled_ = default(System.Boolean);
		public System.Boolean PlaylistsAggregationEnabled
		{
			set
			{
				const string MethodName = "set_PlaylistsAggregationEnabled";
				object[] methodParameters = {
					value
				};
				base.AddExecutionStep( new ExecutionStep( MethodName, methodParameters ) );
				playlistsAggregationEnabled_ = value;
			}
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_PlaylistsAggregationEnabled", playlistsAggregationEnabled_ ) );
				return playlistsAggregationEnabled_;
			}
		}
		private System.Boolean tracksAggregationEnabled_ = default(System.Boolean);
		public System.Boolean TracksAggregationEnabled
		{
			set
			{
				const string MethodName = "set_TracksAggregationEnabled";
				object[] methodParameters = {
					value
				};
				base.AddExecutionStep( new ExecutionStep( MethodName, methodParameters ) );
				tracksAggregationEnabled_ = value;
			}
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_TracksAggregationEnabled", tracksAggregationEnabled_ ) );
				return tracksAggregationEnabled_;
			}
		}
		private System.DateTime lastAggregatedOn_ = default(System.DateTime);
		public System.DateTime LastAggregatedOn
		{
			set
			{
				const string MethodName = "set_LastAggregatedOn";
				object[] methodParameters = {
					value
				};
				base.AddExecutionStep( new ExecutionStep( MethodName, methodParameters ) );
				lastAggregatedOn_ = value;
			}
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_LastAggregatedOn", lastAggregatedOn_ ) );
				return lastAggregatedOn_;
			}
		}
		private Calbelia.StreamPoint.Source.Music.Applications.Core.AggregationMode aggregationMode_ = default(Calbelia.StreamPoint.Source.Music.Applications.Core.AggregationMode);
		public Calbelia.StreamPoint.Source.Music.Applications.Core.AggregationMode AggregationMode
		{
			set
			{
				const string MethodName = "set_AggregationMode";
				object[] methodParameters = {
					value
				};
				base.AddExecutionStep( new ExecutionStep( MethodName, methodParameters ) );
				aggregationMode_ = value;
			}
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_AggregationMode", aggregationMode_ ) );
				return aggregationMode_;
			}
		}
		private System.Int32 aggregationHysteresis_ = default(System.Int32);
		public System.Int32 AggregationHysteresis
		{
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_AggregationHysteresis", aggregationHysteresis_ ) );
				return aggregationHysteresis_;
			}
			set
			{
				aggregationHysteresis_ = value;
			}
		}
		private System.Int32 aggregationOrder_ = default(System.Int32);
		public System.Int32 AggregationOrder
		{
			get
			{
				base.AddExecutionStep( new ExecutionStep( "get_AggregationOrder", aggregationOrder_ ) );
				return aggregationOrder_;
			}
			set
			{
				aggregationOrder_ = value;
			}
		}
	}
}
#endif
