/*
 * Declares how views are attached, optionally at an index, detached, and walked.
 */
namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// IViewController
    /// </summary>
    public interface IViewController
    {
        void    Attach( ViewBase view );

        void    Attach( ViewBase view, int index );

        void    Detach( ViewBase  view );

        ViewBase GetFirst();

        /// <summary>
        /// GetNext and GetPrevious take no argument, so the implementer must keep the current
        /// position itself.
        /// </summary>
        ViewBase GetNext();

        ViewBase GetPrevious();

        System.Collections.ArrayList    GetAll();
    }
}
