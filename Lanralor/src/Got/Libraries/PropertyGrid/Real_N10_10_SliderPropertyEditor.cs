/*
 * Slider for non-nullable reals from −10 to 10 in 100 steps of 0.2, rounded to 2 decimals.
 */
namespace Got.Libraries.PropertyGrid
{
	public class Real_N10_10_SliderPropertyEditor : SliderPropertyEditor<double>
	{
		protected override double Min => -10;
		protected override double Max => 10;
		protected override int IntegerSteps => 100;
		protected override int SubunitaryRoundingDecimals { get; } = 2;
		protected override int SupraunitaryRoundingDecimals { get; } = 1;
	}
}
