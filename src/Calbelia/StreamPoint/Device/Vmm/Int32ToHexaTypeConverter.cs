/*
 * Type converter that shows an Int32 as a fixed-width hexadecimal string with a 0x prefix. Its
 * width is two digits per byte, for one to four bytes. Only conversion to string is changed; every
 * other conversion is left to Int32Converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Calbelia.StreamPoint.Device.Vmm
{
    public class Int32ToHexaTypeConverter : Int32Converter
    {
        private int m_byteCount;

        public Int32ToHexaTypeConverter()
        {
            // The public default is 4 bytes, giving 8 hex digits.
            m_byteCount = 4;
        }

        protected Int32ToHexaTypeConverter(int byteCount)
            : this()
        {
            Calbelia.Diagnostics.DesignByContract.Assert.InRange(byteCount, "byteCount", 1, 4);
            m_byteCount = byteCount;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // With byteCount 2 this builds "0x{0:X04}", so 255 prints as "0x00FF"; with 1 byte
                // it prints as "0xFF".
                string format = "0x{0:" + string.Format("X0{0}", 2 * m_byteCount) + "}";
                return string.Format(format, value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
