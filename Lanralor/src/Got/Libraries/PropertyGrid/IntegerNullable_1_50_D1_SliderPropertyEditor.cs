/*
 * Slider editor for nullable integers from 1 to 50 over 50 steps; a null value opens the slider at
 * 1.
 */
namespace Got.Libraries.PropertyGrid
{
	public class IntegerNullable_1_50_D1_SliderPropertyEditor : SliderPropertyEditor<int?>
	{
		protected override double Min => 1;
		protected override double Max => 50;
		protected override double Default => 1;
		protected override int IntegerSteps => 50;
	}
}
