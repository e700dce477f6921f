/*
 * Extends FileTypes with the OnDemand and NotSupported type name constants.
 */
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class MusicFileTypes : FileTypes
	{
		public const string OnDemand	= "OnDemand";
		public const string NotSupported	= "NotSupported";

		public MusicFileTypes()
		{
		}
	}
}
