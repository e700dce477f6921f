using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Core
{
    public interface IStreamPointConfiguration : IConfiguration
    {
        StreamPointUpdateMode UpdateMode { get; set; }
        bool StreamPointConfigured { get; set; }
        IDialogInfo GetDialogInfo(string dialogId);
    }

    /// <summary>
    /// Manual is the zero value, so it is the default when no mode has been set.
    /// </summary>
    public enum StreamPointUpdateMode
    {
        Manual = 0,
        RemindeMe,
        Automatic,
        // The names the updater (019) and the About view (026) use for the same two modes.
        AutomaticallyCheck = Automatic,
        UpdateAutomatic = Automatic,
        DoNotCheck = Manual,
        UpdateManually = Manual,
    }
}
