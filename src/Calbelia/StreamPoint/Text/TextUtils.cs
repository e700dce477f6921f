using System.Text;
using System.Text.RegularExpressions;

namespace Calbelia.StreamPoint.Text
{
	/// <summary>
	/// Text helpers of the monitor and the diagnostics.
	/// </summary>
	public sealed class TextUtils
	{
		private TextUtils()
		{
		}

		/// <summary>
		/// The text with its trailing number one higher ("Item 9" gives "Item 10"); a text that
		/// ends with no digit gets "1" appended.
		/// </summary>
		public static string AutoIncrement(string text)
		{
			Match match = Regex.Match(text, @"\d+$");
			if (!match.Success)
				return text + "1";
			string number = (decimal.Parse(match.Value) + 1).ToString().PadLeft(match.Length, '0');
			return text.Substring(0, match.Index) + number;
		}

		/// <summary>
		/// The bytes as two-digit hexadecimal numbers separated by spaces ("0A FF").
		/// </summary>
		public static string Str(byte[] data)
		{
			StringBuilder text = new StringBuilder();
			foreach (byte b in data)
			{
				if (text.Length > 0)
					text.Append(' ');
				text.Append(b.ToString("X2"));
			}
			return text.ToString();
		}

		/// <summary>
		/// The first group of the expression's first match in the text (the whole match when the
		/// expression has no group), or null when it does not match.
		/// </summary>
		public static string RegEx(string text, string regularExpression)
		{
			Match match = Regex.Match(text, regularExpression);
			if (!match.Success)
				return null;
			return match.Groups.Count > 1 ? match.Groups[1].Value : match.Value;
		}
	}
}
