namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    using Calbelia.StreamPoint.Device.Vmm;
    using Calbelia.Diagnostics.DesignByContract;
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

        /// <summary>
        /// The font table of the character map as a data resource: a header (table flag, height
        /// in pixels, first ASCII code, character count), then for each character of
        /// <see cref="ICharacterMapResource.CharacterBitmaps"/> (controls, icons, ASCII) its width
        /// in pixels and its columns, left to right, each column as the bytes of its pixels, top
        /// pixel in the low bit of the first byte. A control has no bitmap and width 0.
        /// </summary>
        public CharacterMapResourceMemoryObject(ICharacterMapResource characterMapResource)
            : base(BuildFontTable(characterMapResource))
        {
            m_characterMapResource = characterMapResource;
        }

        private static byte[] BuildFontTable(ICharacterMapResource characterMap)
        {
            System.Drawing.Bitmap[] bitmaps = characterMap.CharacterBitmaps;
            int height = characterMap.FontHeightInPixels;
            int bytesPerColumn = (height + 7) / 8;
            System.IO.MemoryStream table = new System.IO.MemoryStream();
            table.WriteByte((byte) FontTableFlag.Ascii);
            table.WriteByte((byte) height);
            table.WriteByte((byte) characterMap.AsciiOffset);
            table.WriteByte((byte) bitmaps.Length);
            foreach (System.Drawing.Bitmap bitmap in bitmaps)
            {
                int width = bitmap == null ? 0 : bitmap.Width;
                table.WriteByte((byte) width);
                for (int x = 0; x < width; x++)
                {
                    byte[] column = new byte[bytesPerColumn];
                    for (int y = 0; y < Math.Min(height, bitmap.Height); y++)
                    {
                        System.Drawing.Color pixel = bitmap.GetPixel(x, y);
                        if (pixel.A > 127 && pixel.GetBrightness() < 0.5f)
                        {
                            column[y / 8] |= (byte) (1 << (y % 8));
                        }
                    }
                    table.Write(column, 0, column.Length);
                }
            }
            return table.ToArray();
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
