using System;
using System.Collections;

using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Describes how physical memory banks are mapped to logical memory
	/// </summary>
	public class BankMapping
	{
		private static Log Log = new Log();

		private MemoryLocation m_lowerBound;
		private MemoryLocation m_upperBound;
		private byte m_destinationBank;
		private int m_offset;

		/// <summary>
		/// Instantiates a bank mapping given source/destination interval and a destination offset
		/// </summary>
		/// <param name="lowerBound">lower memory location of the bank mapping source interval</param>
		/// <param name="upperBound">upper memory location of the bank mapping source interval</param>
		/// <param name="destinationBank">destination bank</param>
		/// <param name="offset">destination offset</param>
		public BankMapping( MemoryLocation lowerBound, 
						MemoryLocation upperBound,
						byte destinationBank,
						int offset)
		{
			Log.MethodEntry(lowerBound, upperBound, destinationBank, offset);

			// Only this constructor checks that both bounds share a bank; the byte-and-address
			// constructors cannot receive different banks.
			Require.AreEqual(lowerBound.Bank, upperBound.Bank, "Bank");
			Require.IsTrue(lowerBound.Address <= upperBound.Address, "Address");
			
			m_lowerBound = lowerBound;
			m_upperBound = upperBound;
			m_destinationBank = destinationBank;
			m_offset = offset;
		}

		/// <summary>
		/// Instantiates a bank mapping given source/destination interval and a destination offset
		/// </summary>
		/// <param name="sourceBank">source bank</param>
		/// <param name="lowerBoundAddress">lower address of the bank mapping source interval</param>
		/// <param name="upperBoundAddress">upper address of the bank mapping source interval</param>
		/// <param name="destinationBank">destination bank</param>
		/// <param name="offset">destination offset</param>
		public BankMapping( byte sourceBank, 
					int lowerBoundAddress, 
					int upperBoundAddress,
					byte destinationBank,
					int offset)
		{
			Log.MethodEntry(sourceBank, lowerBoundAddress, upperBoundAddress, destinationBank, offset);

			Require.IsTrue(lowerBoundAddress <= upperBoundAddress, "Address");
			
			m_lowerBound = new MemoryLocation(sourceBank, lowerBoundAddress);
			m_upperBound = new MemoryLocation(sourceBank, upperBoundAddress);
			m_destinationBank = destinationBank;
			m_offset = offset;
		}

		/// <summary>
		/// Instantiates a bank mapping given source/destination interval and a destination offset set to 0
		/// </summary>
		/// <param name="sourceBank">source bank</param>
		/// <param name="lowerBoundAddress">lower address of the bank mapping source interval</param>
		/// <param name="upperBoundAddress">upper address of the bank mapping source interval</param>
		public BankMapping( byte sourceBank, 
					int lowerBoundAddress, 
					int upperBoundAddress)
		{
			Log.MethodEntry(sourceBank, lowerBoundAddress, upperBoundAddress);

			Require.IsTrue(lowerBoundAddress <= upperBoundAddress, "Address");
			
			m_lowerBound = new MemoryLocation(sourceBank, lowerBoundAddress);
			m_upperBound = new MemoryLocation(sourceBank, upperBoundAddress);
			m_destinationBank = sourceBank;
			m_offset = 0;
		}

		/// <summary>
		/// Accesses the lower bound of the mapping source interval
		/// </summary>
		public MemoryLocation LowerBound
		{
			get
			{
				return m_lowerBound;
			}
		}

		/// <summary>
		/// Accesses the upper bound of the mapping source interval
		/// </summary>
		public MemoryLocation UpperBound
		{
			get
			{
				return m_upperBound;
			}
		}
		
		/// <summary>
		/// Accesses the destination offset
		/// </summary>
		public int Offset
		{
			get
			{
				return m_offset;
			}
		}
		
		/// <summary>
		/// Accesses the source bank
		/// </summary>
		public byte Bank
		{
			get
			{
				return LowerBound.Bank;
			}
		}

		/// <summary>
		/// Accesses the destination bank
		/// </summary>
		public byte DestinationBank
		{
			get
			{
				return m_destinationBank;
			}
		}

		/// <summary>
		/// Checks if the mapping source interval contains a particular memory location
		/// </summary>
		/// <param name="location">a particular memory location</param>
		/// <returns>True if the source interval contains the given memory location, false otherwise</returns>
		public bool Contains( MemoryLocation location)
		{
			Log.MethodEntry(location);

			bool returnedValue = (location != null) &&
								 (location.Bank == Bank) &&
								 (location.Address >= LowerBound.Address) && 
								 (location.Address <= UpperBound.Address);
			Log.MethodExit(returnedValue);
			return returnedValue;
		}

		/// <summary>
		/// Transforms a location from the source to the destination interval
		/// </summary>
		/// <param name="location">the location in the source interval</param>
		/// <returns>The corresponding location in the destination interval</returns>
		/// <exception cref="InvalidMemoryLocationException">Thrown if the given memory location is invalid</exception>
		public MemoryLocation Transform( MemoryLocation location)
		{
			Log.MethodEntry(location);

			if( !Contains( location))
			{
				throw new InvalidMemoryLocationException();
			}
			// Only the address is shifted, with no wrap or range check. Address 0x7FFF with offset
			// 0x8000 gives 0xFFFF.
			MemoryLocation returnedValue = new MemoryLocation( DestinationBank, location.Address + Offset);
			Log.MethodExit( returnedValue);
			return returnedValue;
		}

		/// <summary>
		/// Converts a bank mapping to a human readable format
		/// </summary>
		/// <returns>Human readable format of this bank mapping instance</returns>
		public override string ToString()
		{
			return String.Format( "{{ Lower Bound = {0}, Upper Bound = {1}, Destination Bank = {2}, Offset = 0x{3:X} }}",
						m_lowerBound,
						m_upperBound,
						m_destinationBank,
						m_offset);
		}
	}

	/// <summary>
	/// Describes how a memory is mapped
	/// </summary>
	public class MemoryMapping
	{
		private static Log Log = new Log();

		private ArrayList m_bankMappingList;

		/// <summary>
		/// Instantiates a memory mapping 
		/// </summary>
		public MemoryMapping()
		{	
			Log.MethodEntry();

			m_bankMappingList = new ArrayList();
		}

		/// <summary>
		/// Adds a bank mapping to the memory mapping
		/// </summary>
		/// <param name="newBankMapping">bank mapping to add to the memory mapping</param>
		public void Add( BankMapping newBankMapping)
		{
			Log.MethodEntry(newBankMapping);

			Require.IsNotNull(newBankMapping);
			// A new mapping is rejected if either of its ends falls inside an existing one. A new
			// interval that fully encloses an existing one is not caught by this check.
			Require.IsFalse(IsOverlapping(newBankMapping));

			m_bankMappingList.Add(newBankMapping);
		}

		/// <summary>
		/// Checks if a particular memory location is valid for the mapping
		/// </summary>
		/// <param name="location">A particular memory location</param>
		/// <returns>True if the given memort location is valid, false otherwise</returns>
		public bool Contains( MemoryLocation location)
		{
			// An unmapped or null location both surface as InvalidMemoryLocationException, so both
			// return false here.
			try
			{
				GetBankMapping(location);
				return true;
			} 
			catch( InvalidMemoryLocationException)
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if a memory location is a valid memory location
		/// </summary>
		/// <param name="location">A particular memory location</param>
		/// <returns>True if the given memory location is valid, false otherwise</returns>
		public bool IsValid( MemoryLocation location)
		{
			return Contains( location);
		}

		/// <summary>
		/// Transforms a given memory location to its corresponding destination location
		/// </summary>
		/// <param name="location">A particular memory location</param>
		/// <returns>Destination memory location corresponding to the given one</returns>
		public MemoryLocation Transform( MemoryLocation location)
		{
			Log.MethodEntry(location);

			BankMapping bankMapping = GetBankMapping(location);
			MemoryLocation returnedValue = bankMapping.Transform( location);
			Log.MethodExit(returnedValue);
			return returnedValue;
		}

		private bool IsOverlapping( BankMapping newBankMapping)
		{
			Log.MethodEntry(newBankMapping);

			foreach( BankMapping bankMapping in m_bankMappingList)
			{
				if( bankMapping.Contains(newBankMapping.LowerBound) || 
					bankMapping.Contains(newBankMapping.UpperBound))
				{
					Log.MethodExit(true);
					return true;
				}
			}
			Log.MethodExit(false);
			return false;
		}

		private BankMapping GetBankMapping( MemoryLocation location)
		{
			Log.MethodEntry(location);

			Require.IsNotNull( location, "location", "Memory Location shouldn't be null", typeof(Dfu.InvalidMemoryLocationException));

			// The first matching mapping in insertion order wins. The overlap check at Add time
			// makes matches unique for the ranges it detects.
			foreach( BankMapping bankMapping in m_bankMappingList)
			{
				if( bankMapping.Contains(location))
				{
					Log.MethodExit(bankMapping);
					return bankMapping;
				}
			}
			throw new InvalidMemoryLocationException();
		}
	}

	/// <summary>
	/// Indicates the inability to use a particular memory location
	/// </summary>
	[Serializable]
	public class InvalidMemoryLocationException : ApplicationException
	{
		/// <summary>
		/// Instantiates an InvalidMemoryLocationException
		/// </summary>
		public InvalidMemoryLocationException() : base()
		{
		}

		/// <summary>
		/// Instantiates an InvalidMemoryLocationException with a given message
		/// </summary>
		/// <param name="message">Exception message</param>
		public InvalidMemoryLocationException( string message) : base( message)
		{
		}

		/// <summary>
		/// Instantiates an InvalidMemoryLocationException with a given message and inner exception
		/// </summary>
		/// <param name="message">Exception message</param>
		/// <param name="inner">Inner exception</param>
		public InvalidMemoryLocationException( string message, Exception inner) : base( message, inner)
		{
		}
		
		/// <summary>
		/// Constructor needed for serialization 
		/// when exception propagates from a remoting server to the client. 
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Streaming context</param>
		protected InvalidMemoryLocationException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base( info, context)
		{	
		}
	}
}
