#region System
using System;
using System.Drawing;
#endregion

#region Calbelia
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This interface represents the font and characters for the media remote.
	/// </summary>
	public interface ICharacterMapResource
	{
		/// <summary>
		/// Gets the character map id
		/// </summary>
		string Id{get;}

		/// <summary>
		/// Gets the character map index. Using this, you can not serialize
		/// the character map
		/// </summary>
		int Index{get;}

		/// <summary>
		/// Gets the <cref>ITenacityFont</cref> of this character map.
		/// </summary>
		System.Drawing.Font Font{get;}

		/// <summary>
		/// Gets the height of the font
		/// </summary>
		int FontHeightInPixels{get;}

        /// <summary>
        /// Gets the ascii offset of the character. 
        /// </summary>
        int AsciiOffset { get; }

        /// <summary>
        /// Gets the number of ascii characters of the character. 
        /// </summary>
        int AsciiCharCount { get; }

        /// <summary>
        /// Gets the array of bitmaps of the character. 
        /// </summary>
        Bitmap[] CharacterBitmaps { get; }

        /// <summary>
        /// Gets the array of bitmaps of the icons.
        /// </summary>
        Bitmap[] IconBitmaps { get; }
		
		/// <summary>
		/// An array a strings used to define the character map.
		/// </summary>
		string[] ControlIds { get; }

		/// <summary>
		/// Margins in pixels around the text area for this character map.
		/// </summary>
		int LeftMargin { get; }
		int RightMargin { get; }

		/// <summary>
		/// Returns the width in pixels of the provided character.
		/// </summary>
		/// <param name="c">The character to get the width from.</param>
		/// <returns>The width in pixels of the character if it can be displayed in this character map, 
		/// 0 otherwise.</returns>
		int GetWidthInPixels(char c);

		/// <summary>
		/// Returns the width in pixels of the provided string.
		/// </summary>
		/// <param name="s">The string to get the width from.</param>
		/// <returns>The width in pixels of the string if it can be displayed in this character map, 
		/// 0 otherwise.</returns>
		int GetWidthInPixels(string s);

		/// <summary>
		/// The memory object that holds this character map on the device.
		/// </summary>
		ICharacterMapResourceMemoryObject MemoryObject { get; }
	}
}
