namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    using Calbelia.StreamPoint.Device.Vmm;
    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.Drawing;
    using System;


    /// <summary>
    /// A memory object that can be mapped into the virtual memory.
    /// This memory object represents a <see cref="CharacterMapResource"/>.
    /// </summary>
    [MonitorNavigation("Character Map")]
    [MonitorAction("Export to font_big.h...", "ExportBigCharacterMap")]
    [MonitorAction("Export to font_small.h...", "ExportSmallCharacterMap")]
    [MonitorAction("Edit...", "EditCharacterMap")]
    internal sealed class CharacterMapResourceMemoryObject : DataResourceMemoryObject, ICharacterMapResourceMemoryObject
    {
        /// <summary>
        /// Flags used to identify a certain character map.
        /// </summary>
        private enum FontTableFlag : byte
        {
            /// <summary>
            /// Only the ASCII table flag is defined; its value is written as a byte.
            /// </summary>
            Ascii = 0x00,
        }

        /// <summary>
        /// The represented <see cref="CharacterMapResource"/>.
        /// </summary>
        private ICharacterMapResource m_characterMapResource;

        #region Construction

        private CharacterMapResourceMemoryObject()
        {
        }

        #endregion

        #region Properties: Monitor

        /// <summary>
        /// Shown in the monitor; throws if no character map resource has been assigned.
        /// </summary>
        [MonitorProperty("Properties", "Id", false)]
        private String Id
        {
            get
            {
                return CharacterMapResource.Id;
            }
        }

        #endregion

        #region Properties: ICharacterMapResourceMemoryObject Members

        /// <inheritdoc/>
        public ICharacterMapResource CharacterMapResource
        {
            get
            {
                return m_characterMapResource;
            }
        }

        #endregion
    }
}
