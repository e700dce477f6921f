namespace Calbelia.StreamPoint.Device.Core
{
    /// <summary>
    /// Separate contract so only devices with resettable memory expose a reset.
    /// </summary>
    public interface IMemory
    {
        /// <summary>
        /// Reset memory
        /// </summary>
        void Reset();
    }
}
