using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// Lets the designer write an ExplorerItem as "new ExplorerItem()" followed by its properties.
    /// </summary>
    public class ExplorerItemConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The descriptor names the public parameterless constructor with no arguments and is
            // marked incomplete, so the designer then writes the item's properties one by one.
            if (destinationType == typeof(InstanceDescriptor) && value is ExplorerItem)
                return new InstanceDescriptor(typeof(ExplorerItem).GetConstructor(Type.EmptyTypes), null, false);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
