/*
 * Slider for non-nullable reals: steps 0–100 cover 0.001–1 at 2 decimals, steps 100–200 cover 1–10
 * at 1 decimal.
 */
namespace Got.Libraries.PropertyGrid
{
	public class Real_0001_5_SliderPropertyEditor : SliderPropertyEditor<double>
	{
		protected override double Min => 0.001;
		protected override double Max => 10;
		protected override int IntegerSteps => 100;
		protected override bool EquidistantSubunitarySupraunitary => true;
		protected override int SubunitaryRoundingDecimals { get; } = 2;
		protected override int SupraunitaryRoundingDecimals { get; } = 1;
	}
}
