/*
 * Adds, removes and tests a leading "* " check mark on strings through static helpers.
 */
using System;

namespace Calbelia.StreamPoint.Base.Decoration
{
	/// <summary>
	/// Summary description for Decoration.
	/// </summary>
	public class Decoration
	{
		public Decoration()
		{
		}

		public static readonly string CHECK_STRING = "* ";

		public static string UnCheck(string inStr)
		{
			// Only one leading mark is removed, so "* * a" becomes "* a".
			if (inStr.StartsWith(Decoration.CHECK_STRING))
			{
				return inStr.Substring(Decoration.CHECK_STRING.Length);
			}
			else
			{
				return inStr;
			}
		}
		public static string Check(string inStr)
		{
			if (inStr.StartsWith(Decoration.CHECK_STRING))
			{
				return inStr;
			}
			else
			{
				return Decoration.CHECK_STRING + inStr;
			}
		}

		public static bool IsChecked(object obj)
		{
			// Non-string or null objects count as unchecked instead of throwing.
			return obj is string && ((string)obj).StartsWith(Decoration.CHECK_STRING);
		}
	}
}
