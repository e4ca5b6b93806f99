/*
 * Slider for nullable reals from 0.01 to 0.99 over 100 steps, rounded to 2 decimals; null opens at
 * 0.5.
 */
namespace Got.Libraries.PropertyGrid
{
	public class RealNullable_001_099_D050_SliderPropertyEditor : SliderPropertyEditor<double?>
	{
		protected override double Min => 0.01;
		protected override double Max => 0.99;
		protected override double Default => 0.50;
		protected override int IntegerSteps => 100;
		protected override int SubunitaryRoundingDecimals { get; } = 2;
	}
}
