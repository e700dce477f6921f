namespace Calbelia.StreamPoint.Source.Core
{
	// SourceKey
	/// <summary>Holds the predefined source keys.</summary>
	public sealed class SourceKey
	{
		/// <summary>Engine source key.</summary>
		public const string Engine = "Engine";
		/// <summary>Music source key.</summary>
		public const string Music = "Music";
	}
}
