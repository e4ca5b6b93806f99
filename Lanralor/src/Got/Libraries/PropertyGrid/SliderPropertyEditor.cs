/*
 * Drop-down slider editors for numeric property grid values, each subclass supplying a range and
 * step count. EditValue maps the current value to an integer TrackBar position with ValueToSteps,
 * shows a PropertyGridSliderControl, and maps the final position back with StepsToValue. While the
 * thumb moves, the control writes each value into the property at once and calls OnChangeValue,
 * which runs the callback registered for the configuration EditValue last captured. In equidistant
 * mode the track has two halves of IntegerSteps each, Min to 1 and 1 to Max, each rounded
 * separately.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System;
using Lanralor.Processing.Libraries;
using Lanralor.Processing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Lanralor.Dependz.Configuration;

namespace Got.Libraries.PropertyGrid
{

	/// <summary>
	/// The registry lives in a non-generic base because a static field of a generic class would
	/// exist once per TValue; here all slider editors share one.
	/// </summary>
	public abstract class SliderPropertyEditor : UITypeEditor
	{
		protected SliderPropertyEditor() { }
		public static readonly KeyedSingletons<Action<PropertyDescriptor>> ActionsOnChangeValue = new KeyedSingletons<Action<PropertyDescriptor>>();
	}


	public abstract class SliderPropertyEditor<TValue> : SliderPropertyEditor, ISliderPropertyEditor
	{
		protected abstract double Min { get; }
		protected abstract double Max { get; }
		protected abstract int IntegerSteps { get; }

		/// <summary>
		/// Captured from the context on each EditValue; OnChangeValue uses it as the lookup key.
		/// </summary>
		IEditableConfiguration? EditableConfiguration;
		/// <summary>
		/// Defaults are 0 as the opening value for null and 0 rounding decimals, so integer sliders
		/// yield whole numbers; equidistant mode is off.
		/// </summary>
		protected virtual double Default { get; } = default;
		protected virtual int SubunitaryRoundingDecimals { get; } = default;
		protected virtual int SupraunitaryRoundingDecimals { get; } = default;
		protected virtual bool EquidistantSubunitarySupraunitary { get; } = default;


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

		public override object EditValue(ITypeDescriptorContext propertyContext, IServiceProvider provider,
			object value)
		{
			if (provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService editorService)
			{
				EditableConfiguration = propertyContext.GetConfigurationContainer();

				bool isRealValue = typeof(TValue) == typeof(double) || typeof(TValue) == typeof(double?) ||
					propertyContext.PropertyDescriptor.PropertyType == typeof(double?) ||
					propertyContext.PropertyDescriptor.PropertyType == typeof(double?);

				bool isIntegerValue = !isRealValue && (
					typeof(TValue) == typeof(int) || typeof(TValue) == typeof(int?));

				if (!isRealValue && !isIntegerValue)
				{
					throw new InvalidOperationException("A slider value must be a real or an integer number.");
				}

				bool isNullableValue = typeof(TValue) == typeof(double?) || typeof(TValue) == typeof(int?);

				double doubleValue = isNullableValue ?
					isRealValue ? ((double?)value).GetValueOrDefault(Default)
					: ((int?)value).GetValueOrDefault((int)Default) :
					Convert.ToDouble(value);


				if (Min >= Max) { throw new
					InvalidOperationException("The slider minimum must be lower than the maximum."); }
				if (EquidistantSubunitarySupraunitary && Min >= 1) { throw new
					InvalidOperationException("An equidistant slider minimum must be a subunitary number."); }
				if (EquidistantSubunitarySupraunitary && Max <= 1) { throw new
					InvalidOperationException("An equidistant slider maximum must be a supraunitary number."); }
				if (EquidistantSubunitarySupraunitary)
				{
					if (doubleValue < 0 || Min < 0) { throw new
						InvalidOperationException("An equidistant slider value must be a positive number."); }
				}

				// Track bounds are in steps: 0 to IntegerSteps, or to 2 × IntegerSteps in
				// equidistant mode; a value outside [Min, Max] maps outside them, which
				// TrackBar.Value rejects.
				PropertyGridSliderControl sliderControl = new PropertyGridSliderControl(propertyContext, this,
					ValueToSteps(Min), ValueToSteps(Max), ValueToSteps(doubleValue),
					isRealValue);

				// Blocks until the drop-down closes; the thumb's final position then gives the
				// returned value.
				editorService.DropDownControl(sliderControl);

				doubleValue = StepsToValue(sliderControl.SliderValue);

				if (isRealValue)
				{
					value = doubleValue;
				}
				else
				{
					value = (int)doubleValue;
				}
			}

			return value;
		}

		/// <summary>
		/// Runs after each slider move; when the lookup yields null, nothing happens.
		/// </summary>
		public void OnChangeValue(PropertyDescriptor propertyDescriptor)
		{
			Action<PropertyDescriptor> actionOnChangeValue = SliderPropertyEditor.ActionsOnChangeValue.Get(EditableConfiguration);
			if (actionOnChangeValue != null)
				actionOnChangeValue(propertyDescriptor);
		}


		public int ValueToSteps(double value)
		{
			if (EquidistantSubunitarySupraunitary)
			{
				// Example with 0.001 to 5 and 100 steps: 3 gives ratio 1 + 2 / 4 = 1.5, i.e. step
				// 150, and 1 gives step 100.
				double ratio = value <= 1 ? (value - Min) / (1 - Min) : 1 + ((value - 1) / (Max - 1));
				return TruncateToStep(IntegerSteps * ratio, value);
			}
			return TruncateToStep(IntegerSteps * (value - Min) / (Max - Min), value);
		}

		/// <summary>
		/// On 0 to 1 with 100 steps, 0.29 scales to 28.999999999999996 and truncates to 28; because
		/// step 29 maps back to exactly 0.29, 29 is returned instead.
		/// </summary>
		private int TruncateToStep(double scaled, double value)
		{
			int steps = (int)scaled;
			return StepsToValue(steps) < value && StepsToValue(steps + 1) == value ? steps + 1 : steps;
		}

		public double StepsToValue(int value)
		{
			if (EquidistantSubunitarySupraunitary)
			{
				var ratio = (double)value / IntegerSteps;
				var realValue = ratio <= 1 ? Min + (ratio * (1 - Min)) : 1 + ((ratio - 1) * (Max - 1));
				// Each half has its own rounding, then the clamp keeps the ends in range: with Min
				// 0.001, step 0 rounds to 0.00 at 2 decimals and is clamped back to 0.001.
				realValue = ratio <= 1 ? Math.Round(realValue, SubunitaryRoundingDecimals, MidpointRounding.AwayFromZero) :
					Math.Round(realValue, SupraunitaryRoundingDecimals, MidpointRounding.AwayFromZero);
				return Math.Min(Math.Max(realValue, Min), Max);
			}
			else
			{
				var ratio = (double)value / IntegerSteps;
				var realValue = Min + ((Max - Min) * ratio);
				realValue = ratio <= 1 ? Math.Round(realValue, SubunitaryRoundingDecimals, MidpointRounding.AwayFromZero) :
					Math.Round(realValue, SupraunitaryRoundingDecimals, MidpointRounding.AwayFromZero);
				return Math.Min(Math.Max(realValue, Min), Max);
			}
		}
	}

	// the `DropDownControl` is the actual displayed control of the `SliderPropertyEditor`
	class PropertyGridSliderControl : UserControl
	{
		// this control is a `UserControl` with a `TrackBar` inside, and no other element

		ITypeDescriptorContext PropertyEditorContext;
		ISliderPropertyEditor PropertyEditor;
		bool IsRealValue;
		TrackBar TrackBar;

		internal PropertyGridSliderControl(ITypeDescriptorContext context, ISliderPropertyEditor propertyEditor,
			int min, int max, int value, bool isRealValue)
		{
			this.PropertyEditorContext = context;
			this.PropertyEditor = propertyEditor;
			this.IsRealValue = isRealValue;

			base.Size = new Size(100, 40);




			TrackBar = new TrackBar();
			TrackBar.Dock = DockStyle.Fill;
			TrackBar.TickStyle = TickStyle.BottomRight;
			// Integer division: a span of 100 steps gives a tick every 10, 200 steps a tick every
			// 20.
			TrackBar.TickFrequency = (max - min) / 10;
			TrackBar.Minimum = min;
			TrackBar.Maximum = max;
			TrackBar.Value = value;
			// Subscribed only after Value is set, so opening the slider does not write back into
			// the property.
			TrackBar.ValueChanged += TrackBar_ValueChanged;
			base.Controls.Add(TrackBar);
		}

		void TrackBar_ValueChanged(object? sender, EventArgs e)
		{
			// update the property grid with the new value (displayed right after in the property grid as a simple number)
			double realValue = PropertyEditor.StepsToValue(TrackBar.Value);

			object value = IsRealValue ?
				(object)realValue :
				(int)realValue;

			PropertyEditorContext.PropertyDescriptor.SetValue(PropertyEditorContext.Instance, value);
			PropertyEditor.OnChangeValue(PropertyEditorContext.PropertyDescriptor);
		}

		internal int SliderValue => TrackBar.Value;
	}
}
