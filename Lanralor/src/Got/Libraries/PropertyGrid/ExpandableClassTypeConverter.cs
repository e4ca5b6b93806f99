using System;
using System.ComponentModel;

namespace Got.Libraries.PropertyGrid
{
	/// <summary>
	/// Lets a property grid expand an object into its own public properties.
	/// </summary>
	public class ExpandableClassTypeConverter : TypeConverter
	{
		public ExpandableClassTypeConverter()
			: base()
		{ 
		}

		public override PropertyDescriptorCollection GetProperties(
			ITypeDescriptorContext context,
			object value,
			Attribute[] attributes)
			=> TypeDescriptor.GetProperties(
				value,
				attributes);

		/// <summary>
		/// Override GetPropertiesSupported to mean this converter type
		/// supports properties. If not overridden, the GetProperties method would never
		/// be called.
		/// </summary>
		public override bool GetPropertiesSupported(
			ITypeDescriptorContext context) => true;
	}
}
