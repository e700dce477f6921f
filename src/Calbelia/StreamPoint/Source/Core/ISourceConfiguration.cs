using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	/// <summary>
	/// The configuration file of a source.
	/// </summary>
	public interface ISourceConfiguration : IConfiguration
	{
	}
}
