namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.Device.Core;
    using Calbelia.StreamPoint.IO;
    using Calbelia.StreamPoint.Source.Core;


    /// <summary>
    /// Represents an output for the audio stream with addition information such as friendly name and name.
    /// The interface is used to put the friendly name in one place.
    /// </summary>
    public interface IAudioOutput : Calbelia.StreamPoint.Base.IItem, Calbelia.StreamPoint.Base.IPropertyCollection
    {
        /// <summary>
        /// Read-only here; only the engine changes it through IAudioOutputModifier.
        /// </summary>
        bool Enabled
        {
            get;
        }

        string LocationName
        {
            get;
            set;
        }

        string DisplayedName
        {
            get;
            set;
        }

        /// <summary>
        /// Underlying hardware output, distinct from this engine-level IAudioOutput.
        /// </summary>
        Calbelia.StreamPoint.IO.IAudioOutput Device
        {
            get;
        }

        /// <summary>
        /// A gateway is a wireless slave that must be linked to its master before use.
        /// </summary>
        bool IsGateway
        {
            get;
        }

        IAudioSink AudioSink
        {
            get;
        }
    }

    /// <summary>
    /// Internal so only the engine can switch outputs on or off.
    /// </summary>
    internal interface IAudioOutputModifier : IAudioOutput, Calbelia.StreamPoint.Base.IItem, Calbelia.StreamPoint.Base.IPropertyCollection
    {
        new bool Enabled { get; set; }
    }
}
