/*
 * Holds one static table that maps each Atlanta image location (bank, address) to its location on
 * the device, built once when the type is first used. AtlantaRecord checks record addresses with
 * Mapping.IsValid and converts them with Mapping.Transform. AtlantaFirmwareImage requires that
 * only the last record sits in LastRecordBank.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Represents the Banks needed by the Atlanta chip
	/// </summary>
	public class AtlantaMemory
	{
		private static MemoryMapping m_mapping;
		/// <summary>
		/// Constant referencing the last record bank
		/// </summary>
		public static Byte LastRecordBank = 1;
		

		/// <summary>
		/// Accesses the memory mapping for the atlanta chip
		/// </summary>
		public static MemoryMapping Mapping
		{
			get
			{
				return m_mapping;
			}
		}
		
		/// <summary>
		/// Atlanta Memory constructor
		/// </summary>
		static AtlantaMemory()
		{
			// MemoryMapping.Add refuses an entry whose bounds fall inside an earlier entry, so
			// each image location matches at most one line below. Any location left out, such as
			// bank 5 addresses 0x8000 to 0x9FFF, fails IsValid, and AtlantaRecord then throws
			// FirmwareImageException.
			m_mapping = new MemoryMapping();

			m_mapping.Add( new BankMapping( (Byte)0, 0x0000, 0xFFFF));
			// Bank 1 accepts only address 0x0000.
			m_mapping.Add( new BankMapping( (Byte)1, 0x0000, 0x0000));
			// Five-argument entries move the lower half of bank N into bank N-1 at address +
			// 0x8000, so bank 3 address 0x1234 becomes bank 2 address 0x9234. Three-argument
			// entries keep both bank and address.
			m_mapping.Add( new BankMapping( (Byte)2, 0x0000, 0x7FFF, 0, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)2, 0x8000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)3, 0x0000, 0x7FFF, 2, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)3, 0x8000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)4, 0x0000, 0x7FFF, 3, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)4, 0x8000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)5, 0x0000, 0x7FFF, 4, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)5, 0xA000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)6, 0x0000, 0x7FFF, 5, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)6, 0xA000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)7, 0x0000, 0x7FFF, 6, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)7, 0xA000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)8, 0x0000, 0x7FFF, 7, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)8, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)9, 0x0000, 0x7FFF, 8, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)9, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)10, 0x0000, 0x7FFF, 9, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)10, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)11, 0x0000, 0x7FFF, 10, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)11, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)12, 0x0000, 0x7FFF, 11, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)12, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)13, 0x0000, 0x7FFF, 12, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)13, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)14, 0x0000, 0x7FFF, 13, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)14, 0xB000, 0xFFFF));
			m_mapping.Add( new BankMapping( (Byte)15, 0x0000, 0x7FFF, 14, 0x8000));
			m_mapping.Add( new BankMapping( (Byte)15, 0xB000, 0xFFFF));
		}
	}
}
