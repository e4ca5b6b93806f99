/*
 * Shows an Mdn in the property grid as a one-line summary. When expanded, it shows 2d editable
 * numbers for dimension d: d Cartesian coordinates, one radius and d − 1 angles in degrees. Every
 * row descriptor shares one Mdn instance and one attribute array, so reads and writes go straight
 * to that Mdn through its own setters. RefreshProperties.All on each row makes the grid re-read
 * all rows after any edit.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Lanralor.Dependz.Configuration;

namespace Got.Libraries.PropertyGrid
{
	public class MdnTypeConverter : ExpandableClassTypeConverter
	{
		/// <summary>
		/// Example: d = 3 and RadiusA = 2.5 give "Dim 3, Radius 2.5", with the decimal separator of
		/// the current culture.
		/// </summary>
		public const string TextualMdnTemplate = "Dim {0}, Radius {1}";

		// convert an MDN into a string, rather than an expandable tree of sub-properties
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Any other value or target type falls through to the base converter.
			if (value is Mdn mdn && destinationType == typeof(string))
			{
				return string.Format(TextualMdnTemplate, mdn.d, mdn.RadiusA);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		// called when attempting to expand an MDN in the property grid, create a list of additional property grid entries...
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// ...consisting of:
			Mdn mdn = (Mdn)value;
			int mdnSize = mdn.d;

			// Number of digits in d, used to zero-pad the row names: d = 3 gives floor(0.477 + 1)
			// = 1, so "Cartesian1"; d = 12 gives 2, so "Cartesian01" to "Cartesian12".
			int decimalsFormattingLength = (int)Math.Floor(Math.Log10(mdnSize) + 1);
			string decimalsTextualFormat = new string('0', decimalsFormattingLength);


			Attribute[] additionalAttributes = new[] {
				new RefreshPropertiesAttribute(RefreshProperties.All)
			};
			Attribute autoRenderAttribute = new AutoRenderOnConfigurationChangeAttribute();
			List<Attribute> propertyAttributes = new List<Attribute>(attributes);
			propertyAttributes.AddRange(additionalAttributes);
			propertyAttributes.Add(autoRenderAttribute);
			Attribute[] combinedAttributes = propertyAttributes.ToArray();

			// d Cartesians + 1 radius + (d − 1) angles = 2d slots, e.g. 6 for d = 3; index fills
			// them in that order.
			MdnPropertyDescriptor[] propertyDescriptors = new MdnPropertyDescriptor[mdnSize + 1 + mdnSize - 1];
			int index = 0;
			// - `d` axis properties, named respectively "Cartesian01", "Cartesian02", etc.
			for (int i = 0; i < mdnSize; i++)
			{
				propertyDescriptors[index] = new MdnCartesianPropertyDescriptor(propertyDescriptors, mdn,
					"Cartesian" + (i + 1).ToString(decimalsTextualFormat), i, combinedAttributes);
				index++;
			}
			// - a "Radius" property
			propertyDescriptors[index] = new MdnRadiusPropertyDescriptor(propertyDescriptors, mdn,
				"Radius", combinedAttributes);
			index++;
			// - `d-1` additional angle properties, named respectively "Angle01", "Angle02", etc.
			for (int i = 0; i < mdnSize - 1; i++)
			{
				propertyDescriptors[index] = new MdnAnglePropertyDescriptor(propertyDescriptors, mdn,
					"Angle" + (i + 1).ToString(decimalsTextualFormat), i, combinedAttributes);
				index++;
			}

			// ...properties should be declared in this order: Cartesian1 Cartesian2 ... Cartesiand Radius Angle1 Angle2 ... Angled-1

			return new PropertyDescriptorCollection(propertyDescriptors);
		}



		/// <summary>
		/// Rows are writable doubles whose reads and writes go to the Mdn captured at construction,
		/// not to the component argument the grid passes.
		/// </summary>
		private abstract class MdnPropertyDescriptor : PropertyDescriptor
		{
			protected readonly MdnPropertyDescriptor[] ParentProperties;
			protected readonly Mdn Parent;
			/// <summary>
			/// Written by ResetValue and compared by ShouldSerializeValue; angle rows compare in
			/// degrees, since their GetValue returns degrees.
			/// </summary>
			protected readonly double DefaultValue = 0;

			public MdnPropertyDescriptor(MdnPropertyDescriptor[] parentProperties, Mdn parent,
				string name, Attribute[] attributes) : base(name, attributes)
			{
				this.ParentProperties = parentProperties ?? throw new ArgumentNullException("parentProperties");
				this.Parent = parent ?? throw new ArgumentNullException("parent");
			}

			public override bool CanResetValue(object component) => true;
			public override Type ComponentType => typeof(Mdn);
			public override bool IsReadOnly => false;
			public override Type PropertyType => typeof(double);
			public override void ResetValue(object component) => SetValue(component, DefaultValue);
			public override bool ShouldSerializeValue(object component) => (double)GetValue(component) != DefaultValue;

			protected void UpdateParentWithChildren(object component)
			{
			}
		}

		private class MdnCartesianPropertyDescriptor : MdnPropertyDescriptor
		{
			readonly int Index;
			public MdnCartesianPropertyDescriptor(MdnPropertyDescriptor[] parentProperties, Mdn parent,
				string name, int index, Attribute[] attributes) : base(parentProperties, parent, name, attributes)
			{
				parent.ValidateCartesianIndex(index);
				this.Index = index;
			}
			public override object GetValue(object component) => Parent.Cartesians[Index];
			public override void SetValue(object component, object value)
			{
				Parent.SetOnAxis(Index, (double)value);
				UpdateParentWithChildren(component);
			}
		}

		private class MdnRadiusPropertyDescriptor : MdnPropertyDescriptor
		{
			public MdnRadiusPropertyDescriptor(MdnPropertyDescriptor[] parentProperties, Mdn parent, string name,
				Attribute[] attributes) : base(parentProperties, parent, name, attributes) { }
			public override object GetValue(object component) => Parent.RadiusA;
			public override void SetValue(object component, object value)
			{
				double radius = (double)value;
				// Only negative radii are rejected; 0 passes, and 0 is what ResetValue writes.
				if (radius < 0) { throw new InvalidOperationException("An MDN radius may be only a positive value."); }
				Parent.RadiusA = radius;
				UpdateParentWithChildren(component);
			}
		}

		private class MdnAnglePropertyDescriptor : MdnPropertyDescriptor
		{
			readonly int Index;
			public MdnAnglePropertyDescriptor(MdnPropertyDescriptor[] parentProperties, Mdn parent,
				string name, int index, Attribute[] attributes) : base(parentProperties, parent, name, attributes) =>
				Index = index;
			/// <summary>
			/// The Mdn's angle is kept in radians and shown in degrees, e.g. π/2 appears as 90;
			/// SetValue converts back.
			/// </summary>
			public override object GetValue(object component) => MathLib.RadiansToDegrees(Parent.GetAngle(Index));
			public override void SetValue(object component, object value)
			{
				Parent.SetAngle(Index, MathLib.DegreesToRadians((double)value));
				UpdateParentWithChildren(component);
			}
		}

	}
}
