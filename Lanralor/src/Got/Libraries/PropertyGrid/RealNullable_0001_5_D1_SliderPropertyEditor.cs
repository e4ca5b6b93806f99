/*
 * Slider for nullable reals: steps 0–100 cover 0.001–1 at 2 decimals, steps 100–200 cover 1–5 at 1
 * decimal; null opens at 1.
 */
namespace Got.Libraries.PropertyGrid
{
	public class RealNullable_0001_5_D1_SliderPropertyEditor : SliderPropertyEditor<double?>
	{
		protected override double Min => 0.001;
		protected override double Max => 5;
		protected override double Default => 1;
		protected override int IntegerSteps => 100;
		protected override bool EquidistantSubunitarySupraunitary => true;
		protected override int SubunitaryRoundingDecimals { get; } = 2;
		protected override int SupraunitaryRoundingDecimals { get; } = 1;
	}
}
