/*
 * Slider editor for nullable integers from 3 to 100; null opens at 3, and the step count comes to
 * 100 − 3 + 1 = 98.
 */
namespace Got.Libraries.PropertyGrid
{
	public class IntegerNullable_3_100_D3_SliderPropertyEditor : SliderPropertyEditor<int?>
	{
		protected override double Min => 3;
		protected override double Max => 100;
		protected override double Default => 3;
		protected override int IntegerSteps => (int)Max - (int)Min + 1; // one integer value each in [3,4,...,100]
	}
}
