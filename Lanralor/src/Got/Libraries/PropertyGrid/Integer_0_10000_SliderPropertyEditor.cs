/*
 * Slider editor for non-nullable integers from 0 to 10,000 in 50 steps of 200.
 */
namespace Got.Libraries.PropertyGrid
{
	public class Integer_0_10000_SliderPropertyEditor : SliderPropertyEditor<int>
	{
		protected override double Min => 0;
		protected override double Max => 10_000;
		protected override int IntegerSteps => 50;
	}
}
