using System;

namespace Calbelia.StreamPoint.Source.Core
{
	// ShuffleMode
	/// <summary>Shuffle modes.</summary>
	public class ShuffleMode
	{
		/// <summary>Artist variety shuffle mode</summary>
		public const string ArtistVariety = "ArtistVarietyShuffleMode";
		/// <summary>Random shuffle mode</summary>
		public const string Random = "RandomShuffleMode";
	}
}
