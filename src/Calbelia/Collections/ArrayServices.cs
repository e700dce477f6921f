using System;
using System.Text;

namespace Calbelia.Collections
{
	/// <summary>
	/// Helpers on arrays: element-wise comparison and formatting for logs.
	/// </summary>
	public sealed class ArrayServices
	{
		private ArrayServices()
		{
		}

		public static bool AreEqual(Array array1, Array array2)
		{
			if (array1 == null || array2 == null)
			{
				return array1 == array2;
			}
			if (array1.Length != array2.Length)
			{
				return false;
			}
			for (int i = 0; i < array1.Length; i++)
			{
				if (!object.Equals(array1.GetValue(i), array2.GetValue(i)))
				{
					return false;
				}
			}
			return true;
		}

		public static bool AreNotEqual(Array array1, Array array2)
		{
			return !AreEqual(array1, array2);
		}

		public static string ToString(byte[] data)
		{
			return data == null ? "null" : ToString(data, 0, data.Length);
		}

		public static string ToString(byte[] data, int offset, int count)
		{
			return ToString(data, offset, count, "X2", " ");
		}

		/// <summary>
		/// Each byte in the given format, separated by the delimiter.
		/// </summary>
		public static string ToString(byte[] data, int offset, int count, string format, string delimiter)
		{
			if (data == null)
			{
				return "null";
			}
			StringBuilder text = new StringBuilder();
			for (int i = offset; i < offset + count && i < data.Length; i++)
			{
				if (i > offset)
				{
					text.Append(delimiter);
				}
				text.Append(data[i].ToString(format));
			}
			return text.ToString();
		}
	}
}
