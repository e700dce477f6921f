/*
 * Seven independent read-write boolean switches, each named for one category to log: page
 * transfer, validation, creation, deletion and fault, plus menu position and sent data.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
    public interface ITransferLog
    {
        bool LogPageTransfer { get; set; }
        bool LogPageValidation { get; set; }
        bool LogPageCreation { get; set; }
        bool LogPageDeletion { get; set; }
        bool LogPageFault { get; set; }
        bool LogMenuPosition { get; set; }
        bool LogDataSent { get; set; }
    }
}
