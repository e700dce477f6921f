/*
 * Attribute whose string value is chosen by a count. The format holds slash-separated texts for
 * zero, one and many, and GetText picks one before the base constructor stores it.
 */
using System;

namespace Calbelia.StreamPoint.Device.MediaRemote {	
	internal sealed class AttributeWithCardinal : Attribute, IAttributeWithCardinal
	{
		private int		m_cardinal;
		private string	m_format;
		private static readonly char[] Separator = new char[] { '/' };
		
		public AttributeWithCardinal(byte key, int cardinal, string format)
			: base(key, GetText(format, cardinal))
		{
			m_cardinal = cardinal;
			m_format = format;
		}
		private AttributeWithCardinal()
		{}
		
		public override string ToString()
		{
			return string.Format("[AttributeWithCardinal: Key=0x{0:X02}, Cardinal={1}, Format={2}]", Key, Cardinal, Format);
		}
		
		public int Cardinal
		{
			get { return m_cardinal;}
		}
		
		public string Format
		{
			get { return m_format;}
		}
		
		private static string GetText(string format, int cardinal)
		{
			string[] texts = format.Split(Separator);

			// Example: the format "none/one/{0} items" with cardinal 3 yields "3 items". A
			// cardinal of 0 or 1 needs only the first one or two parts, and any other value,
			// negatives included, needs the third.
			switch(cardinal)
			{
				case 0 : return texts[0];
				case 1 : return texts[1];
				default : return string.Format(texts[2], cardinal);
			}
		}
	}
}
