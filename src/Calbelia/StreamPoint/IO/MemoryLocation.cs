/*
 * Bank-and-address pair, set only in the constructor, with value equality, so instances naming the
 * same bank and address compare equal and hash alike; it also splits the address into two bytes
 * and formats as {bank, 0xhex}.
 */
using System;

namespace Calbelia.StreamPoint.IO
{
    [Serializable]
    public class MemoryLocation
    {
        byte m_bank;
        int m_address;

        public MemoryLocation(byte bank, int address)
        {
            m_address = address;
            m_bank = bank;
        }

        public byte Bank
        {
            get { return m_bank; }
        }

        public int Address
        {
            get { return m_address; }
        }

        public byte AddressMsb
        {
            // Keeps only bits 8–15: address 0x12345 gives 0x23 here and 0x45 from AddressLsb, so
            // bits above 16 are dropped.
            get { return (byte)((m_address & 0xFF00) >> 8); }
        }

        public byte AddressLsb
        {
            get { return (byte)(m_address & 0xFF); }
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, null)) {
                return false;
            }

            if (object.ReferenceEquals(this, obj)) {
                return true;
            }

            MemoryLocation tmp = obj as MemoryLocation;
            if (tmp == null) {
                return false;
            }

            return tmp.Bank == Bank && tmp.Address == Address;
        }

        public override int GetHashCode()
        {
            // Bank 1 at address 0x10 hashes to 0x01000010.
            return (m_bank << 24) ^ m_address;
        }

        public override string ToString()
        {
          // Doubled braces print literal braces; bank 2 at address 255 prints {2, 0xff}.
          return String.Format("{{{0}, 0x{1}}}", Bank, Convert.ToString(Address, 16));
        }
    }
}
