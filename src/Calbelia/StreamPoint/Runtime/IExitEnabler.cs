/*
 * Exposes one boolean check that decides whether an exit may proceed.
 */
namespace Calbelia.StreamPoint.Runtime
{
	public interface IExitEnabler
	{
		bool AllowExit();
	}
}
