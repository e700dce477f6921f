/*
 * Declares one method that builds a ViewBase from a string id.
 */
namespace Calbelia.StreamPoint.Core.UI
{
    public interface    IViewFactory
    {
        ViewBase    Make( string viewId );
    }
}
