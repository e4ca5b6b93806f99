/*
 * Lets the grid edit a TypeableColor as text: typed strings go to TypeableColor's string
 * constructor, and display uses its ToString.
 */
using ColorManagement.ColorModels;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Got.Libraries.PropertyGrid
{
    public class TypeableColorTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			=> sourceType == typeof(string);
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			=> destinationType == typeof(string);

        /// <summary>
        /// A non-string value makes the cast throw InvalidCastException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			=> new TypeableColor((string)value);
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			=> ((TypeableColor)value).ToString();
    }
}
