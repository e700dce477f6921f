/*
 * Converter showing an Int32 as 0x plus two hex digits.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public class Int32ToHexa1TypeConverter : Int32ToHexaTypeConverter
    {
        public Int32ToHexa1TypeConverter()
            :base(1)
        {
        }
    }
}
