/*
 * Slider editor for nullable integers from 0 to 10,000 in 50 steps, each worth 200; null opens at
 * 0.
 */
namespace Got.Libraries.PropertyGrid
{
	public class IntegerNullable_0_10000_SliderPropertyEditor : SliderPropertyEditor<int?>
	{
		protected override double Min => 0;
		protected override double Max => 10_000;
		protected override int IntegerSteps => 50;
	}
}
