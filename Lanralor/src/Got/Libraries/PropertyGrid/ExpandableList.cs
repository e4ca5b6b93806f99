namespace Got.Libraries.PropertyGrid
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using Lanralor.Dependz;

	/// <summary>
	/// A list that presents its items to a property grid as numbered child properties.
	/// </summary>
	public abstract class ExpandableList<TListItem>
		: List<TListItem>,
			IBasicListWithFillToCapacity<TListItem>,
			ICustomTypeDescriptor
	{
		public ExpandableList() : base() { }

		public ExpandableList(int capacity)
			: this()
		{
			// Pre-fills with created items, because Count starts at 0 and List capacity alone adds
			// no items.
			FillToCapacity(
				capacity);
		}

		public void FillToCapacity(
			int capacity)
		{
			// Adds only the missing items; it never removes, so a list already at or above
			// capacity stays as it is.
			for(int i = Count;
				i < capacity;
				++i) {
				base.Add(
					CreateItem());
			}
		}

		/// <summary>
		/// Create an item in just the same way as the target type <typeparamref name="TListItem"/>
		/// might have done if there were some kind of default constructor for it's type converter.
		/// 
		/// REMARK: because its reference types are initialized on construction and before assigning
		/// its Editor and TypeConverter attributes, of a class derived from this list with
		/// <see cref="ExpandableList{TListItem}"/> base, to a
		/// <see cref="System.Windows.Forms.PropertyGrid"/> control.
		/// </summary>
		/// <returns>An item that be added to the list.</returns>
		protected abstract TListItem CreateItem();

		protected abstract PropertyDescriptor CreateItemListPropertyDescriptor(
			IBasicList<TListItem> parent,
			int index);

		public string GetClassName() => TypeDescriptor.GetClassName(this, true);
		public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);
		public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);
		public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);
		public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
		public PropertyDescriptor GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
		public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
		public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
		public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);
		/// <summary>
		/// Each item descriptor is given the list itself as its component.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) => this;
		/// <summary>
		/// The attribute filter is ignored; every item is always listed.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) => GetProperties();
		public PropertyDescriptorCollection GetProperties()
		{
			var pdc = new PropertyDescriptorCollection(null);
			for(
				int i = 0;
				i < Count;
				++i
			) {
				var propDesc =
					CreateItemListPropertyDescriptor(
						this,
						i);
				pdc.Add(
					propDesc);
			}
			return pdc;
		}
	}
}
