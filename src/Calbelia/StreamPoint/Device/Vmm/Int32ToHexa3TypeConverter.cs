/*
 * Converter showing an Int32 as 0x plus six hex digits.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public class Int32ToHexa3TypeConverter : Int32ToHexaTypeConverter
    {
        public Int32ToHexa3TypeConverter()
            :base(3)
        {
        }
    }
}
