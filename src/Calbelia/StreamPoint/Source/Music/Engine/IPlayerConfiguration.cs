/*
 * Player settings: a user-visible flag, a read-only default priority next to a settable priority,
 * an operation timeout and a private playlist name.
 */
namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IPlayerConfiguration
    {
        bool UserVisible
        {
            get;
        }
        int DefaultPriority
        {
            get;
        }
        int Priority
        {
            get;
            set;
        }
        int OperationTimeout
        {
            get;
        }
        string PrivatePlaylistName
        {
            get;
        }
    }
}
