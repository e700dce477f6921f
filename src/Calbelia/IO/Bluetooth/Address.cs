using System;
using System.Globalization;
using System.Text;

namespace Calbelia.IO.Bluetooth
{
	/// <summary>
	/// A six-byte Bluetooth device address, written "00:11:22:33:44:55" (bytes in the order held).
	/// </summary>
	[Serializable]
	public class Address
	{
		public const int Length = 6;

		public static readonly Address Null = new Address(new byte[Length]);

		private byte[] m_bytes;

		public Address(byte[] bytes)
		{
			if (bytes == null || bytes.Length != Length)
			{
				throw new ArgumentException("A Bluetooth address has six bytes", "bytes");
			}
			m_bytes = (byte[])bytes.Clone();
		}

		/// <summary>
		/// Parses two hex digits a byte, the bytes separated by the delimiter ('\0' for none).
		/// </summary>
		public Address(string text, char delimiter)
		{
			string digits = delimiter == '\0' ? text : text.Replace(delimiter.ToString(), "");
			if (digits.Length != Length * 2)
			{
				throw new FormatException("Not a Bluetooth address: " + text);
			}
			m_bytes = new byte[Length];
			for (int i = 0; i < Length; i++)
			{
				m_bytes[i] = byte.Parse(digits.Substring(i * 2, 2), NumberStyles.HexNumber);
			}
		}

		public Address(string text) : this(text, ':')
		{
		}

		public bool IsNull
		{
			get { return Equals(Null); }
		}

		public byte[] ToByteArray()
		{
			return (byte[])m_bytes.Clone();
		}

		/// <summary>
		/// The same address with its bytes in the reverse order (as sent over the air, most
		/// significant byte first).
		/// </summary>
		public Address ToBeFormat()
		{
			byte[] bytes = ToByteArray();
			Array.Reverse(bytes);
			return new Address(bytes);
		}

		public override bool Equals(object obj)
		{
			Address other = obj as Address;
			if ((object)other == null)
			{
				return false;
			}
			for (int i = 0; i < Length; i++)
			{
				if (m_bytes[i] != other.m_bytes[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return BitConverter.ToInt32(m_bytes, 0) ^ m_bytes[4] << 8 ^ m_bytes[5];
		}

		public static bool operator ==(Address left, Address right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(Address left, Address right)
		{
			return !object.Equals(left, right);
		}

		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < Length; i++)
			{
				if (i > 0)
				{
					text.Append(':');
				}
				text.Append(m_bytes[i].ToString("X2"));
			}
			return text.ToString();
		}
	}
}
