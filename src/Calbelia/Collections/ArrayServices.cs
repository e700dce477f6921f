using System;
using System.Text;

namespace Calbelia.Collections
{
	/// <summary>
	/// Services on arrays: element-wise comparison, swap and shuffle, and a text form for logs
	/// (elements in hexadecimal, two digits, separated by spaces: "01 A2 FF").
	/// </summary>
	public sealed class ArrayServices
	{
		private ArrayServices() {}

		/// <summary>Two null arrays are equal; a null array equals no array.</summary>
		public static bool AreEqual(Array array1, Array array2)
		{
			if (array1 == null || array2 == null)
				return array1 == array2;
			if (array1.Length != array2.Length)
				return false;
			for (int i = 0; i < array1.Length; i++)
				if (!object.Equals(array1.GetValue(i), array2.GetValue(i)))
					return false;
			return true;
		}

		public static bool AreNotEqual(Array array1, Array array2)
		{
			return !AreEqual(array1, array2);
		}

		public static void Swap(Array array, int index1, int index2)
		{
			object item = array.GetValue(index1);
			array.SetValue(array.GetValue(index2), index1);
			array.SetValue(item, index2);
		}

		/// <summary>Each position in turn takes the element drawn among it and those after it.</summary>
		public static void Shuffle(Array array, IRandomGenerator random)
		{
			for (int i = 0; i < array.Length - 1; i++)
				Swap(array, i, random.Next(i, array.Length - 1));
		}

		public static string ToString(Array array)
		{
			return array == null ? "null" : ToString(array, 0, array.Length);
		}

		public static string ToString(Array array, int offset, int count)
		{
			return ToString(array, offset, count, "X2", " ");
		}

		public static string ToString(Array array, int offset, int count, string format, string separator)
		{
			if (array == null)
				return "null";
			StringBuilder text = new StringBuilder();
			for (int i = offset; i < offset + count && i < array.Length; i++)
			{
				if (i > offset)
					text.Append(separator);
				object item = array.GetValue(i);
				IFormattable formattable = item as IFormattable;
				text.Append(formattable != null ? formattable.ToString(format, null) : Convert.ToString(item));
			}
			return text.ToString();
		}
	}
}
