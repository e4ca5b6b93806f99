/*
 * Slider for nullable reals from −0.999 to 0.999 over 100 steps, rounded to 2 decimals; null opens
 * at 0.
 */
namespace Got.Libraries.PropertyGrid
{
	public class RealNullable_N0999_0999_SliderPropertyEditor : SliderPropertyEditor<double?>
	{
		protected override double Min => -0.999;
		protected override double Max => 0.999;
		protected override int IntegerSteps => 100;
		protected override int SubunitaryRoundingDecimals { get; } = 2;
	}
}
