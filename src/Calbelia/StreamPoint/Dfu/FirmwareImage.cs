using System;
using System.IO;
using System.Collections;

using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Represents a firmware image
	/// </summary>
	public class FirmwareImage
	{
		private static Log Log = new Log();

		private string m_filePath;
		private FirmwareImageRecord[] m_records;

		/// <summary>
		/// Instantiates a firmware image given a file path
		/// </summary>
		/// <param name="filePath">The path to a file containing a firmware image</param>
		public FirmwareImage( string filePath)
		{
			Log.MethodEntry(filePath);

			Require.IsTrue(File.Exists(filePath), "File doesn't exist", typeof(InvalidFileNameException));
			m_filePath = filePath;
			// Initialize is virtual and runs from this constructor, so an override runs before any
			// derived constructor body and sees FilePath already set.
			Initialize(m_filePath);
		}

		/// <summary>
		/// Initializes all elements needed by this class
		/// </summary>
		/// <param name="filePath">The path to a file containing a firmware image</param>
		protected virtual void Initialize( string filePath)
		{
			Log.MethodEntry(filePath);

			m_records = CreateRecords();
		}
		
		/// <summary>
		/// Creates one record per line in the firmware image file
		/// </summary>
		/// <returns>An array of firmware image records</returns>
		protected virtual FirmwareImageRecord[] CreateRecords()
		{
			Log.MethodEntry();

			ArrayList recordCollection = new ArrayList();
			using( StreamReader reader = new StreamReader(m_filePath))
			{
				String line;
				while( (line = reader.ReadLine()) != null)
				{
					// Each line becomes one record, and the first malformed line throws and aborts
					// the whole image; an empty file yields an empty array.
					recordCollection.Add(CreateRecord(line));
				}
			}
			// The typed ToArray call is needed because ArrayList holds objects; a record that is
			// not a FirmwareImageRecord would fail here.
			return (FirmwareImageRecord[]) recordCollection.ToArray(typeof(FirmwareImageRecord));
		}

		/// <summary>
		/// Creates one firmware image record given a particular line
		/// </summary>
		/// <param name="line">A line in the firmware image file</param>
		/// <returns>A firmware image record built from the given line</returns>
		protected virtual FirmwareImageRecord CreateRecord(string line)
		{
			return new FirmwareImageRecord( line);
		}

		/// <summary>
		/// Accesses firmware image records
		/// </summary>
		public FirmwareImageRecord[] Records
		{
			get
			{
				return m_records;
			}
		}

		/// <summary>
		/// Accesses the file path to the firmware image file
		/// </summary>
		public String FilePath
		{
			get
			{
				return m_filePath;
			}
		}
	}
	
	/// <summary>
	/// Represents an Atlanta firmware image
	/// </summary>
	public class AtlantaFirmwareImage : FirmwareImage
	{
		private static Log Log = new Log();

		/// <summary>
		/// Represents the only firmware id the Atlanta is accepting
		/// </summary>
		public const int AtlantaFwId = 60;

		/// <summary>
		/// Instantiates an atlanta firmware image given a file path
		/// </summary>
		/// <param name="filePath">The path to a file containing a firmware image</param>
		/// <exception cref="InvalidFileNameException">Thrown if the specified file name is invalid</exception>
		/// <exception cref="FirmwareImageException">Thrown if the firmware image file is corrupted</exception>
		public AtlantaFirmwareImage( string filePath) : base( filePath)
		{
		}

		/// <summary>
		/// Initializes all elements needed by this class
		/// </summary>
		/// <param name="filePath">The path to a file containing a firmware image</param>
		/// <exception cref="InvalidFileNameException">Thrown if the specified file name is invalid</exception>
		/// <exception cref="FirmwareImageException">Thrown if the firmware image last record is not in bank 1</exception>
		protected override void Initialize( string filePath)
		{
			Log.MethodEntry(filePath);

			// The file name is checked before any line is read, so a wrongly named file is
			// rejected without opening it.
			Require.IsTrue(IsValidFileName(filePath), "Invalid File Name", typeof(InvalidFileNameException));
			
			// Check Records
			base.Initialize(filePath);
		
			// Only the last record may target bank 1 and every other record must avoid it. With
			// three records in banks 0, 2, 1 the image passes; banks 1, 0, 1 fail on the first
			// record.
			for( int i=0 ; i<Records.Length ; i++)
			{
				FirmwareImageRecord record = Records[i];
				
				// Check bank of last record
				if( i == Records.Length - 1)
				{
					Require.AreEqual(AtlantaMemory.LastRecordBank, record.Bank, "Invalid bank in last record", typeof(FirmwareImageException));
				} 
				else 
				{
					Require.AreNotEqual(AtlantaMemory.LastRecordBank, record.Bank, "Invalid bank", typeof(FirmwareImageException));
				}
			}
		}

		/// <summary>
		/// Creates one record per line in the firmware image file
		/// </summary>
		/// <returns>An array of firmware image records</returns>
		protected override FirmwareImageRecord[] CreateRecords()
		{
			Log.MethodEntry();
			return base.CreateRecords();
		}

		/// <summary>
		/// Creates one firmware image record given a particular line
		/// </summary>
		/// <param name="line">A line in the firmware image file</param>
		/// <returns>A firmware image record built from the given line</returns>
		protected override FirmwareImageRecord CreateRecord( string line)
		{
			return new AtlantaRecord( line);
		}		

		/// <summary>
		/// Accesses the firmware version
		/// </summary>
		public Version Version
		{
			get
			{
				// Parsed from the file name on every call, not from the file contents.
				return GetVersion(FilePath);
			}
		}

		/// <summary>
		/// Provides the default firmware image path to use. 
		/// </summary>
		/// <exception cref="InvalidFileNameException">Thrown if no valid firmware file was found in the working directory</exception>
		public static string DefaultFilePath
		{
			get
			{
				Log.MethodEntry();

				// Get main executable path
				String executablePath = Path.GetDirectoryName(Calbelia.Diagnostics.Process.GetCurrentProcess().MainModule.ExePath);

				// Get all .hex files in the working directory
				DirectoryInfo directory = new DirectoryInfo(executablePath);
				// GetFiles gives no guaranteed order, so when several names are valid, the one
				// returned is whichever the directory lists first.
				FileInfo[] hexFiles = directory.GetFiles("*.hex");

				// If there is no .hex file then return an empty string
				if( hexFiles.Length <= 0)
				{
					Log.MethodExit("string.Empty");
					// No hex file returns an empty string, while hex files with no valid name
					// throw; callers must handle both outcomes.
					return string.Empty;
				}

				// Search for a valid filename
				foreach (FileInfo hexFile in hexFiles)
				{
					if( IsValidFileName(hexFile.FullName))
					{
						Log.MethodExit(hexFile.FullName);
						return hexFile.FullName;
					}
				}

				// No valid file is found
				throw new InvalidFileNameException();
			}
		}

		/// <summary>
		/// Checks if a given file path coresponds to a valid firmware image
		/// </summary>
		/// <param name="filePath">The image file path</param>
		/// <returns>True if the image file is valid, false otherwise</returns>
		public static bool IsValidFileName( string filePath)
		{
			Log.MethodEntry(filePath);

			bool returnedValue;
			try
			{
				// Check extension first
				if( Path.GetExtension( filePath).ToLower() != ".hex")
				{
					returnedValue = false;
				}
				else
				{
					Version version = GetVersion( filePath);
					returnedValue = (version.Major == AtlantaFwId);
				}
			}
			catch
			{
				returnedValue = false;
			}

			Log.MethodExit(returnedValue);
			return returnedValue;
		}

		/// <summary>
		/// Accesses the firmware version 
		/// </summary>
		/// <param name="filePath">The image file path</param>
		/// <exception cref="InvalidFileNameException">Thrown if the specified file name is invalid</exception>
		public static Version GetVersion( string filePath)
		{
			Log.MethodEntry(filePath);
			
			try
			{
				string fileName = Path.GetFileNameWithoutExtension( filePath);
				// The last three underscore-separated fields are major, minor and build. For
				// "img_60_1_7.hex" this gives 60.1.7, accepted because 60 equals AtlantaFwId. At
				// least four fields are required, so "60_1_7" alone is rejected.
				string[] fileNameItems = fileName.Split('_');
				if(fileNameItems.Length < 4)
				{
					throw new InvalidFileNameException();
				}
				Version version = new Version(	Convert.ToInt32( fileNameItems[ fileNameItems.Length-3]),
					Convert.ToInt32( fileNameItems[ fileNameItems.Length-2]),
					Convert.ToInt32( fileNameItems[ fileNameItems.Length-1]));
				Log.MethodExit(version);
				return version;
			}
			catch
			{
				throw new InvalidFileNameException();
			}
		}
	}

	/// <summary>
	/// Represents one firmware image record
	/// </summary>
	public class FirmwareImageRecord
	{
		private static Log Log = new Log();

		private string m_line;

		private byte m_byteCount;
		private byte m_addressMsb;
		private byte m_addressLsb;
		private byte m_bank;
		private byte[] m_data;
		private byte m_cs;

		/// <summary>
		/// Instantiates a firmware image record given a line
		/// </summary>
		/// <param name="line">Line describing the firmware image file</param>
		public FirmwareImageRecord( string line)
		{
			Log.MethodEntry(line);

			// The line is parsed and then validated, both before any field is stored, so a record
			// never exists in a half-built state.
			byte[] fullLineBytes = GetBytes(line);
			Require.IsTrue(CheckData(fullLineBytes), "Invalid structure", typeof(FirmwareImageException));

			m_line = line;
			m_byteCount = fullLineBytes[0];
			m_addressMsb = fullLineBytes[1];
			m_addressLsb = fullLineBytes[2];
			m_bank = fullLineBytes[3];
			m_data = new byte[m_byteCount];
			// The layout is count, address MSB, address LSB, bank, data bytes, checksum. CheckData
			// guarantees exactly ByteCount data bytes sit between the header and the checksum.
			Array.Copy(fullLineBytes, 4, m_data, 0, m_byteCount);
			m_cs = fullLineBytes[fullLineBytes.Length-1];
		}

		/// <summary>
		/// Accesses the number of data bytes in this record
		/// </summary>
		public byte ByteCount
		{
			get
			{
				return m_byteCount;
			}
		}

		/// <summary>
		/// Accesses the MSB part of the address
		/// </summary>
		public byte AddressMsb
		{
			get
			{
				return m_addressMsb;
			}
		}

		/// <summary>
		/// Accesses the LSB part of the address
		/// </summary>
		public byte AddressLsb
		{
			get
			{
				return m_addressLsb;
			}
		}

		/// <summary>
		/// Accesses the address
		/// </summary>
		public int Address
		{
			get
			{
				// Big-endian 16-bit address: MSB 0x12 and LSB 0x34 give 0x1234.
				return m_addressMsb * 256 + m_addressLsb;
			}
		}

		/// <summary>
		/// Accesses the bank number this record will program
		/// </summary>
		public byte Bank
		{
			get
			{
				return m_bank;
			}
		}

		/// <summary>
		/// Accesses the actual firmware data 
		/// </summary>
		public byte[] Data
		{
			get
			{
				return m_data;
			}
		}

		/// <summary>
		/// Accesses the control sum
		/// </summary>
		public byte CheckSum
		{
			get
			{
				return m_cs;
			}
		}

		/// <summary>
		/// Accesses the memory location (in the firmware image) this record is intended to be programmed at
		/// </summary>
		public Calbelia.StreamPoint.IO.MemoryLocation MemoryLocation
		{
			get
			{
				return new Calbelia.StreamPoint.IO.MemoryLocation(Bank, Address);
			}
		}

		/// <summary>
		/// Accesses the memory location (in the target device) this record is intended to be programmed at
		/// </summary>
		public virtual Calbelia.StreamPoint.IO.MemoryLocation DestinationLocation
		{
			get
			{
				return MemoryLocation;
			}
		}

		/// <summary>
		/// Checks if a particular line is a valid firmware image line
		/// </summary>
		/// <param name="line">Line describing the firmware image file</param>
		/// <returns>True if the line is a valid one, false otherwise</returns>
		public static bool IsValid( string line)
		{
			Log.MethodEntry(line);
			
			bool returnedValue;
			try
			{
				returnedValue = CheckData( GetBytes(line));
			}
			catch( FirmwareImageException)
			{
				returnedValue = false;
			}
			
			Log.MethodExit(returnedValue);
			return returnedValue;
		}

		private static bool CheckData( byte[] bytes)
		{
			if( Log.IsInfoEnabled) Log.MethodEntry(Calbelia.Collections.ArrayServices.ToString(bytes));
			
			int Checksum = 0;
			
			// The total length must be count plus four header bytes plus one checksum byte, so a
			// count of 2 needs 7 bytes.
			if( bytes[0] != bytes.Length-5)
			{
				Log.MethodExit(false);
				return false;
			}
		      
			for( int i=0 ; i<bytes.Length-1 ; i++)
			{ 
				Checksum=Checksum+(int)bytes[i]; 
			}
      
			// Two's complement of the low byte of the sum of every byte but the last. A sum of
			// 0x1FE has low byte 0xFE, giving a checksum of 0x02. A sum of 0x100 gives
			// (256-0)&0xFF, which is 0.
			Checksum=(256-(Checksum & 0xff))&(0xff);
      
			bool returnedValue = (Checksum == bytes[bytes.Length-1]);
			Log.MethodExit(returnedValue);
			return returnedValue;
		}

		private static byte[] GetBytes( string line)
		{
			Log.MethodEntry(line);
			
			// A ':' followed by hex pairs always has odd length. The minimum of 11 characters is
			// ':' plus five bytes, a record with no data.
			Require.IsTrue((line.Length%2) == 1, "Invalid line length (should be odd)", typeof(FirmwareImageException));
			Require.IsTrue((line.Length >= 11), "Invalid line length", typeof(FirmwareImageException));
			Require.AreEqual(':', line[0], "Invalid prefix", typeof(FirmwareImageException));
			
			int nbBytes = (line.Length-1)/2;
			byte[] bytes = new byte[nbBytes];
			try
			{
				for( int i=0 ; i<nbBytes ; i++)
				{
					// Each byte is read from two characters starting after the ':' prefix, so byte
					// i comes from positions 2i+1 and 2i+2.
					bytes[i] = Convert.ToByte( line.Substring(2*i + 1, 2), 16);
				}
			}
			catch
			{
				throw new FirmwareImageException("Cannot convert to byte");
			}
			
			if( Log.IsInfoEnabled) Log.MethodExit(Calbelia.Collections.ArrayServices.ToString(bytes));
			return bytes;
		}
	}

	/// <summary>
	/// Represents an Atlanta specific firmware image record
	/// </summary>
	public class AtlantaRecord : FirmwareImageRecord
	{
		private static Log Log = new Log();

		/// <summary>
		/// Instantiates an atlanta record given a line
		/// </summary>
		/// <param name="line">Line describing the firmware image file</param>
		/// <exception cref="FirmwareImageException">Thrown if the firmware image file is corrupted</exception>
		public AtlantaRecord( string line) : base( line)
		{
			Log.MethodEntry(line);

			// An address outside the Atlanta mapping rejects the record while it is being built,
			// so whole-image loading fails at that line.
			Require.IsTrue(IsAddressValid, "Invalid Address", typeof(FirmwareImageException));
		}

		/// <summary>
		/// Accesses the memory location (in the target device) this record is intended to be programmed at
		/// </summary>
		public override Calbelia.StreamPoint.IO.MemoryLocation DestinationLocation
		{
			get
			{
				// Throws InvalidMemoryLocationException only if the location is unmapped, which
				// the constructor check already rules out.
				Calbelia.StreamPoint.IO.MemoryLocation destinationLocation = AtlantaMemory.Mapping.Transform(MemoryLocation);
				Log.MethodExit(destinationLocation);
				return destinationLocation;
			}
		}

		/// <summary>
		/// Accesses whether the memory location (in the firwmare image file) of this 
		/// record is a valid one or not
		/// </summary>
		public bool IsAddressValid
		{
			get
			{
				bool isAddressValid = AtlantaMemory.Mapping.IsValid(MemoryLocation);
				Log.MethodExit(isAddressValid);
				return isAddressValid;
			}
		}
	}
}
