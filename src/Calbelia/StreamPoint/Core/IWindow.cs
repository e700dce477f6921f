/*
 * A window shown with the raw command-line argument string.
 */
namespace Calbelia.StreamPoint.Core
{
	public interface IWindow
	{
        void Show(string commandLineArgs);
	}
}
