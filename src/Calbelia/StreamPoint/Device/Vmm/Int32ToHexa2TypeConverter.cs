/*
 * Converter showing an Int32 as 0x plus four hex digits.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public class Int32ToHexa2TypeConverter : Int32ToHexaTypeConverter
    {
        public Int32ToHexa2TypeConverter()
            :base(2)
        {
        }
    }
}
