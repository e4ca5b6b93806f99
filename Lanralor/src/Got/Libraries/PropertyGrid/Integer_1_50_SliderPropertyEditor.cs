/*
 * Slider editor for non-nullable integers from 1 to 50, spread over 50 steps.
 */
namespace Got.Libraries.PropertyGrid
{
	public class Integer_1_50_SliderPropertyEditor : SliderPropertyEditor<int>
	{
		protected override double Min => 1;
		protected override double Max => 50;
		protected override int IntegerSteps => 50;
	}
}
