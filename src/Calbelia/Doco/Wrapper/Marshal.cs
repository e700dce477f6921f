/*
 * Converts native strings and Bluetooth address data into managed values. The address-list
 * overload reads an entry count and then converts each packed six-byte entry with the
 * single-address overload.
 */
namespace Calbelia.Doco.Wrapper
{
    using Calbelia.IO.Bluetooth;
    using System;
    using System.Runtime.CompilerServices;

    public class Marshal
    {
        public static unsafe string ToManaged(sbyte* s)
        {
            IntPtr ptr = new IntPtr((void*) s);
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
        }

        public static unsafe string ToManaged(ushort* s)
        {
            IntPtr ptr = new IntPtr((void*) s);
            return System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr);
        }

        public static unsafe Address[] ToManaged(CBtAddresses* addressesPtr)
        {
            int i;
            // The count is an int stored at byte offset 0x60 from the start of the structure; a
            // zero count returns an empty array.
            int count = *((int*) (((sbyte*) addressesPtr) + 0x60L));
            if (count == 0)
            {
                return new Address[0];
            }
            Address[] addressArray = new Address[count];
            for (i = 0; i < count; i++)
            {
                // Entries are packed six bytes apart from offset 0, so for example i = 2 reads
                // bytes 12 through 17.
                Address address = ToManaged((BtAddress*)((((sbyte*) addressesPtr) + (i * 6))));
                addressArray[i] = address;
            }
            return addressArray;
        }

        public static unsafe Address ToManaged(BtAddress* addressPtr)
        {
            // The six bytes are copied into a managed array, so the returned Address does not
            // point into native memory.
            byte[] destination = new byte[6];
            IntPtr source = new IntPtr((void*) addressPtr);
            System.Runtime.InteropServices.Marshal.Copy(source, destination, 0, 6);
            return new Address(destination);
        }
    }
}
