using System;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// Utility class dealing with key size, continuation key, etc.
	/// </summary>
	public sealed class Key
	{
		/// <summary>
		/// The fundamental size of a key
		/// </summary>
		public const int Size  = 1;

		/// <summary>
		/// Bit mask for the non-continuation bit when within a byte (e.g. within a Key)
		/// </summary>
		private const byte NonContinuationBit = 0x20;
		/// <summary>
		/// Bit mask for the continuation bit when within a byte (e.g. within a Key)
		/// </summary>
		private const byte ContinuationMask   = 0xDF;

		#region Key main types

		/// <summary>
		/// Different portion of mutually exclusive KeyType.
		/// </summary>
		public sealed class NonContinuationType
		{
			/// <summary>
			/// Type values are byte-sized; by the bit rule below, the resource values 224 and up
			/// have bit 0x20 set and are treated as non-continuation keys.
			/// </summary>
			public const byte None            = 0;

			public const byte MenuItem        = 1;
			public const byte LeafMenuItem    = 2;
			public const byte SeparatorMenuItem = 3;

			public const byte GenericRenderingForm    = 96;
			public const byte MenuRenderingForm       = 97;
			public const byte ScrollBarRenderingForm  = 98;
			public const byte TitleBarRenderingForm   = 99;
			public const byte NowPlayingRenderingForm = 100;
			public const byte ListBoxRenderingForm    = 101;
			public const byte HardcodedRenderingForm  = 102;

			public const byte IntResource             = 128;
			public const byte LongResource            = 129;
			public const byte PResourceResource       = 130;
			public const byte StringResource          = 224;
			public const byte UnicodeStringResource   = 225;
			public const byte BitmapResource          = 226;
			public const byte BitmapCompressedResource= 227;
			public const byte AnimationResource       = 228;
			public const byte DataResource            = 229;
			public const byte ContinuationResource    = 255;
		}

		public sealed class ContinuationType
		{
			public const byte None                     = 0;
			/// <summary>
			/// Each continuation value equals its non-continuation counterpart with bit 0x20
			/// cleared, for example 224 becomes 192.
			/// </summary>
			public const byte StringResource           = 192;
			public const byte UnicodeStringResource    = 193;
			public const byte BitmapResource           = 194;
			public const byte BitmapCompressedResource = 195;
			public const byte AnimationResource        = 196;
			public const byte DataResource             = 197;
			public const byte ContinuationResource     = 223;
		}

		#endregion

		/// <summary>
		/// Private class constructor to stop instantiation
		/// </summary>
		private Key()
		{
		}

		public static bool CheckIsNonContinuationKey(byte key)
		{
			// Checks bit 0x20 only, so this returns true for any value with that bit set, menu
			// item types included.
			return (NonContinuationBit == (byte)(key & NonContinuationBit));
		}

		public static byte ConvertToContinuationKey(byte key)
		{
			// Clears bit 0x20, for example 227 becomes 195 and 255 becomes 223.
			return (Convert.ToByte(key & ContinuationMask));
		}
	}
}
