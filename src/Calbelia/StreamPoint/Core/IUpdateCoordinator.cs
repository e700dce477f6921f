/*
 * Update checks for button, menu or automatic triggers, plus an administrator check.
 */
namespace Calbelia.StreamPoint.Core
{
    public interface IUpdateCoordinator
    {
        void CheckForUpdateOnButtonClick();
        void CheckForUpdateOnMenuClick();
        void CheckForUpdateOnAutomaticUpdate();
        bool IsAdminstrator();
    }
}
