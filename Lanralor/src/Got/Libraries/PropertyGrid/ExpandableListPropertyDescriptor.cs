/*
 * Exposes one item of an IBasicList as a PropertyGrid property named by a prefix and a one-based
 * index, reading and writing the list slot directly. The first constructor takes a precomputed
 * index format so that all items share one width. The second derives the format from the list's
 * count and also sets ComponentType to the list's type.
 */
namespace Got.Libraries.PropertyGrid
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms.Design;
	using Lanralor.Dependz;

	public class ExpandableListPropertyDescriptor<TListItem, TListItemConverter>
		: PropertyDescriptor
		where
			TListItemConverter : TypeConverter, new()
	{
		public readonly object ListParentObject;

		public readonly IBasicList<TListItem>
				ParentList;

		public readonly int Index;

		public ExpandableListPropertyDescriptor(
			object listParentObject,
			IBasicList<TListItem> parentList,
			string namePrefix,
			int index,
			string indexFormat,
			Attribute[] attributes)
			: base(
				name: ExpandableListPropertyDescriptorHelper.GetName(namePrefix,
					index,
					indexFormat),
				attrs: attributes)
		{
			// Stored only; GetValue and SetValue ignore their component argument and always use
			// ParentList[Index].
			ListParentObject = listParentObject;
			ParentList = parentList
							??	throw new ArgumentNullException("parentList");
			Index = index;
			// The runtime type of the item at construction time, so a null item or an out-of-range
			// index throws here.
			PropertyType = ParentList[index].GetType();
		}

		public ExpandableListPropertyDescriptor(
			IBasicList<TListItem> parent,
			string namePrefix,
			int index)
			: base(
				name: ExpandableListPropertyDescriptorHelper.GetName(namePrefix, index, parent.Count),
				attrs: null)
		{
			ParentList = parent
							??	throw new ArgumentNullException("parent");
			Index = index;
			ComponentType = ParentList.GetType();
			PropertyType = ParentList[index].GetType();
		}

		public override bool IsReadOnly => false;
		public override TypeConverter Converter => new TListItemConverter();
		public override Type ComponentType { get; }
		public override Type PropertyType { get; }

		public override string DisplayName => Name;

		public override bool ShouldSerializeValue(
			object component) => true;

		public override bool CanResetValue(
			object component) => true;

		public override object GetValue(
			object component) => ParentList[Index];

		public override void SetValue(
			object component,
			object value)
			=> ParentList[Index] = (TListItem)value;

		public override void ResetValue(
			object component) { }
	}
}
