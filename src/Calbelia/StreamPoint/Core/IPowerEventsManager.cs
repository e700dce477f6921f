/*
 * Receives remote power, user session connect, disconnect, logon and logoff, and hibernate or
 * standby notifications, and reports whether the session is active.
 */
namespace Calbelia.StreamPoint.Core
{
    public interface IPowerEventsManager
    {
        void OnMediaRemotePowerOn();
        void OnMediaRemotePowerOff();
        void OnUserSessionConnect();
        void OnUserSessionDisconnect();
        void OnUserSessionLogon();
        void OnUserSessionLogoff();
        void OnEnteringHibernate();
        void OnExitingHibernate();
        void OnEnteringStandBy();
        void OnExitingStandBy();

        bool IsSessionActive { get; }
    }
}
