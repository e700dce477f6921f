/*
 * Declares four argument-less callbacks for a view: enter, leave, abort and help.
 */
namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// IView
    /// </summary>
    public interface IView
    {
        void    OnEnter();

        void    OnLeave();

        void    OnAbort();

        void    OnHelp();
    }
}
