/*
 * Slider for nullable reals from 0 to 1 in 100 steps of 0.01; null opens at 0.
 */
namespace Got.Libraries.PropertyGrid
{
	public class RealNullable_0_1_SliderPropertyEditor : SliderPropertyEditor<double?>
	{
		protected override double Min => 0;
		protected override double Max => 1;
		protected override int IntegerSteps => 100;
		protected override int SubunitaryRoundingDecimals { get; } = 2;
	}
}
