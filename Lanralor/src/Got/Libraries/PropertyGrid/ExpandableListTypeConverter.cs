/*
 * Type converter for IBasicList values in a PropertyGrid: the collapsed row shows "Count N", and
 * expanding it lists one descriptor per item, named from the derived class's NamePrefix.
 */
namespace Got.Libraries.PropertyGrid
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using Lanralor.Dependz;

	public abstract class ExpandableListTypeConverter<TListItem, TListItemConverter>
		: ExpandableClassTypeConverter
		where
			TListItemConverter : TypeConverter, new()
	{
		protected abstract string NamePrefix { get; }

		public ExpandableListTypeConverter() : base() { }

		public override object ConvertTo(
			ITypeDescriptorContext context,
			CultureInfo culture,
			object value,
			Type destinationType)
		{
			if (
				value is IBasicList<TListItem> list
				&&
				destinationType == typeof(string)
			) {
				return $"Count {list.Count}";
			}
			return base.ConvertTo(
				context,
				culture,
				value,
				destinationType);
		}

		public override PropertyDescriptorCollection GetProperties(
			ITypeDescriptorContext context,
			object value,
			Attribute[] attributes)
		{
			// value must be an IBasicList<TListItem> or the cast throws, and context must be
			// non-null because its Instance is passed as each descriptor's parent.
			var list = (IBasicList<TListItem>)value;
			var count = list.Count;
			// One shared index format gives every name the same width, so a 12-item list shows
			// "#01" to "#12".
			var indexFormat =
				ExpandableListPropertyDescriptorHelper.GetIndexFormat(
					count);
			var descriptors =
				new ExpandableListPropertyDescriptor<TListItem, TListItemConverter>[count];
			for(
				int i = 0;
				i < count;
				++i
			) {
				descriptors[i] =
					new ExpandableListPropertyDescriptor<TListItem, TListItemConverter>(
						context.Instance,
						list,
						NamePrefix,
						i,
						indexFormat,
						attributes);
			}
			return
				new PropertyDescriptorCollection(
					descriptors);
		}
	}
}
