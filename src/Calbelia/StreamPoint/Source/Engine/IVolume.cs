namespace Calbelia.StreamPoint.Source.Engine
{
    /// <summary>
    /// Contract for a level control; Level is expected within 0..Maximum.
    /// </summary>
    public interface IVolume
    {
        // For the given volume 
        // get the current level of the volume
        int Maximum
        {
            get;
        }
        int Level 
        {
            get; set;
        }

        /// <summary>
        /// False when the level cannot currently be set.
        /// </summary>
        bool CanChange
        {
            get; 
        }

        bool Mute
        {
            get; set;
        }

        string VolumeName
        {
            get;
        }
    }
}
