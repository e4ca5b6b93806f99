/*
 * Holds one mutable X, Y sample of a curve, which LinearInterpolation reads.
 */
namespace ColorManagement.Interpolation
{
  public class CurvePoint
  {
    public double X;
    public double Y;

    public CurvePoint(double x, double y)
    {
      X = x;
      Y = y;
    }
    public override string ToString()
    {
      return $"X {X}, Y {Y}";
    }
  }
}
