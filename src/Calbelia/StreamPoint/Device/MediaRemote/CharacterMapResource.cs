/*
 * Renders a font's characters into small black-on-white bitmaps for a device character map and
 * measures their widths. The constructor checks the index and ASCII range, stores the settings and
 * creates a memory object bound to this instance. CharacterBitmaps fills one slot per control id,
 * then the icon bitmaps, then one rendered glyph per ASCII code. Every glyph goes through
 * GetCharBitmap, which measures with MeasureString and draws with DrawString. For proportional
 * fonts other than the space, it then crops blank columns using the edge scans and the margins.
 */
using System;
using System.Drawing;
using System.Text;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed class CharacterMapResource : ICharacterMapResource
	{
		private string m_id;
		private int m_index;
		private string[] m_controlIds;
		private Bitmap[] m_iconBitmaps;
		private Font m_font;
		private int m_asciiOffset;
		private int m_asciiCharCount;
		private int m_leftMargin;
		private int m_rightMargin;
		private ICharacterMapResourceMemoryObject m_memoryObject;


		private CharacterMapResource()
		{
		}

		public CharacterMapResource(string id, int index, string[] controlIds, Bitmap[] iconBitmaps, Font font, int asciiOffset, int asciiCharCount, int leftMargin, int rightMargin)
		{
			Assert.InRange(index, "index", 0, (int)Byte.MaxValue);
			// The offset starts at the space character (32), and the count is capped so the last
			// code fits in a byte. With offset 32, at most 224 characters are allowed, so the last
			// code is 32 + 223 = 255 and Convert.ToByte in CharacterBitmaps cannot overflow.
			Assert.InRange(asciiOffset, "asciiOffset", (int)' ', (int)255);
			Assert.InRange(asciiCharCount, "asciiCharCount", 0, 256 - asciiOffset);

			m_id = id;
			m_index = index;
			m_controlIds = controlIds;
			m_iconBitmaps = iconBitmaps;
			m_font = font;
			m_asciiOffset = asciiOffset;
			m_asciiCharCount = asciiCharCount;
			m_leftMargin = leftMargin;
			m_rightMargin = rightMargin;
			// Each resource gets its own memory object, created with a reference to this instance.
			m_memoryObject = new CharacterMapResourceMemoryObject(this);
		}

		#region ICharacterMapResource Members

		public string Id
		{
			get
			{
				return m_id;
			}
		}

		public int Index
		{
			get
			{
				return m_index;
			}
		}

		public Font Font
		{
			get
			{
				return m_font;
			}
		}

		public int FontHeightInPixels
		{
			get
			{
				// Takes the taller of the font's line height and the measured height of '{', less
				// one pixel. For Font.Height 13 and a measured '{' of 15, the result is 14. Every
				// glyph bitmap uses this height.
				return Math.Max(Font.Height, GetCharSizeInPixels('{').Height) - 1;
			}
		}

		public int AsciiOffset
		{
			get
			{
				return m_asciiOffset;
			}
		}

		public int AsciiCharCount
		{
			get
			{
				return m_asciiCharCount;
			}
		}

		public Bitmap[] CharacterBitmaps
		{
			// Builds a new array on every read and re-renders each glyph, so the glyph bitmaps are
			// new objects, while the icon slots hold the same references as IconBitmaps. With 2
			// control ids, 3 icons and offset 32, the glyph for 'A' (65) lands at slot 2 + 3 + (65
			// - 32) = 38.
			get
			{
				// Unitialized Bitmap array
				Bitmap[] characterBitmaps = new Bitmap[ControlIds.Length + IconBitmaps.Length + AsciiCharCount];

				// First, set ControlId Bitmaps (that is, null for now)
				for (int charIndex = 0; charIndex < ControlIds.Length; charIndex++)
				{
					characterBitmaps[charIndex] = null;
				}

				// Second, set IconBitmap Bitmaps
				for (int iconIndex = 0; iconIndex < IconBitmaps.Length; iconIndex++)
				{
					characterBitmaps[iconIndex + ControlIds.Length] = IconBitmaps[iconIndex];
				}

				// Third, set Ascii character Bitmaps
				for (int charIndex = 0; charIndex < AsciiCharCount; charIndex++)
				{
					byte charByte = Convert.ToByte(AsciiOffset + charIndex);
					// The byte is decoded through the system's default code page, so codes above
					// 127 become whatever character that code page assigns.
					characterBitmaps[charIndex + ControlIds.Length + IconBitmaps.Length] = this.GetCharBitmap(Encoding.Default.GetChars(new byte[] { charByte })[0], LeftMargin, RightMargin);
				}

				return (characterBitmaps);
			}
		}

		public Bitmap[] IconBitmaps
		{
			get
			{
				return m_iconBitmaps;
			}
		}

		public string[] ControlIds
		{
			get
			{
				return m_controlIds;
			}
		}

		public int LeftMargin
		{
			get
			{
				return m_leftMargin;
			}
		}

		public int RightMargin
		{
			get
			{
				return m_rightMargin;
			}
		}

		public ICharacterMapResourceMemoryObject MemoryObject
		{
			get
			{
				return (m_memoryObject);
			}
		}

		public int GetWidthInPixels(char c)
		{
			// Accepted codes run from AsciiOffset minus the number of control and icon slots up to
			// AsciiOffset + AsciiCharCount.
			Assert.InRange((int)c, AsciiOffset - ControlIds.Length - IconBitmaps.Length, AsciiOffset + AsciiCharCount);
			// The glyph is rendered only to read its width and is disposed right after.
			using (Bitmap characterBitmap = GetCharBitmap(c, LeftMargin, RightMargin))
			{
				return (characterBitmap.Width);
			}
		}

		public int GetWidthInPixels(string s)
		{
			int width = 0;

			// Sums the rendered width of each byte of the default-code-page encoding, casting each
			// byte value directly to a char. An empty string gives 0.
			byte[] characters = Encoding.Default.GetBytes(s);
			for (int charIndex = 0; charIndex < characters.Length; charIndex++)
			{
				using (Bitmap characterBitmap = GetCharBitmap((char)characters[charIndex], LeftMargin, RightMargin))
				{
					width += characterBitmap.Width;
				}
			}

			return (width);
		}

		#endregion

		private bool FontIsFixed
		{
			get
			{
				// Treats the font as fixed-width when 'I' and 'W' measure the same; both are
				// measured again on every read.
				int widthOfI = GetCharSizeInPixels('I').Width;
				int widthOfW = GetCharSizeInPixels('W').Width;
				return (widthOfI == widthOfW);
			}
		}

		private Bitmap GetCharBitmap(char character, int leftMargin, int rightMargin)
		{
			int bitmapWidth;
			// space char, is better dealt as an '!' char in fixed font, character spacing is buggy with '.NET GetCharSizeInPixels()' function
			if (character == ' ' && FontIsFixed)
			{
				bitmapWidth = GetCharSizeInPixels('!').Width;
			}
			else
			{
				bitmapWidth = GetCharSizeInPixels(character).Width;
			}
			Rectangle bitmapRectangle = new Rectangle(0, 0, bitmapWidth, FontHeightInPixels);

			Bitmap characterBitmap = new Bitmap(bitmapRectangle.Width, bitmapRectangle.Height);
			using (Graphics characterBitmapGraphics = Graphics.FromImage(characterBitmap))
			using (SolidBrush whiteBrush = new SolidBrush(Color.White))
			using (SolidBrush blackBrush = new SolidBrush(Color.Black))
			{
				characterBitmapGraphics.PageUnit = GraphicsUnit.Pixel;
				// The white background comes first because the edge scans treat any pixel that is
				// not pure white as ink.
				characterBitmapGraphics.FillRectangle(whiteBrush, bitmapRectangle);
				characterBitmapGraphics.DrawString(new string(new char[] { character }), Font, blackBrush, new PointF(0, 0));
			}

			// trim the bitmap in case of non fixed font
			if (character != ' ' && !FontIsFixed)
			{
				Bitmap trimmedBitmap = this.Trim(characterBitmap, leftMargin, rightMargin);
				// Trim hands back the same bitmap when the glyph has no ink, so the original is
				// disposed only when a new copy was made.
				if (!Object.ReferenceEquals(trimmedBitmap, characterBitmap))
				{
					characterBitmap.Dispose();
				}
				characterBitmap = trimmedBitmap;
			}

			return (characterBitmap);
		}

		private Size GetCharSizeInPixels(char character)
		{
			// note: Should create a 1 by 1 pixel bitmap on the screen,
			// NOT with any specific format. All we need is a Graphics
			// object, and we can't get one from a 0 by 0 pixel
			// bitmap.
			SizeF characterSize;
			using (Bitmap characterBitmap = new Bitmap(1, 1))
			using (Graphics characterBitmapGraphics = Graphics.FromImage(characterBitmap))
			{
				characterBitmapGraphics.PageUnit = GraphicsUnit.Pixel;

				characterSize = characterBitmapGraphics.MeasureString(new string(character, 1), Font);
			}

			// Rounds each measured dimension up, so 7.2 by 13.0 becomes 8 by 13.
			return (new Size(GetMinSupInteger(characterSize.Width), GetMinSupInteger(characterSize.Height)));
		}

		private int GetMinSupInteger(float single)
		{
			return (Convert.ToInt32(Math.Ceiling(Convert.ToDouble(single))));
		}

		private Bitmap Trim(Bitmap charBitmap, int leftMargin, int rightMargin)
		{

			int leftCharEdge = GetLeftEdge(charBitmap);
			int rightCharEdge = GetRightEdge(charBitmap);

			// With no ink, GetLeftEdge returns Width and GetRightEdge returns -1, so left exceeds
			// right and the bitmap comes back uncropped.
			if (leftCharEdge > rightCharEdge)
			{
				return (charBitmap);
			}

			// A negative margin keeps the full bitmap on that side; otherwise the margin is added
			// around the ink and clamped to the bitmap. For width 12, ink in columns 3 to 8 and
			// margins of 1 and 1, this gives left 2, right 9 and width 8.
			int left = (leftMargin >= 0) ? Math.Max(leftCharEdge - leftMargin, 0) : 0;
			int right = (rightMargin >= 0) ? Math.Min(rightCharEdge + rightMargin, charBitmap.Width - 1) : charBitmap.Width - 1;
			int width = right - left + 1;

			return (charBitmap.Clone(new Rectangle(new Point(left, 0), new Size(width, charBitmap.Height)), System.Drawing.Imaging.PixelFormat.DontCare));
		}

		private int GetLeftEdge(Bitmap charBitmap)
		{

			bool found = false;
			int leftEdge = 0;

			// Scans columns left to right and stops at the first column holding any pixel that is
			// not pure white.
			while (leftEdge < charBitmap.Width && !found)
			{
				for (int height = 0; height < charBitmap.Height; height++)
				{
					Color pixel = charBitmap.GetPixel(leftEdge, height);
					if ((pixel.B != 255) || (pixel.G != 255) || (pixel.R != 255))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					leftEdge++;
				}
			}

			return (leftEdge);
		}

		private int GetRightEdge(Bitmap charBitmap)
		{
			bool found = false;
			int rightEdge = charBitmap.Width - 1;

			// Runs the same scan from the right and returns -1 when no column has ink.
			while (rightEdge >= 0 && !found)
			{
				for (int height = 0; height < charBitmap.Height; height++)
				{
					Color pixel = charBitmap.GetPixel(rightEdge, height);
					if ((pixel.B != 255) || (pixel.G != 255) || (pixel.R != 255))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					rightEdge--;
				}
			}

			return (rightEdge);
		}
	}
}
