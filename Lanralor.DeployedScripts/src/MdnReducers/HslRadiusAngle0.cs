/*
 * Builds a new color determinant from y, with its radius as the first value and a hue taken from
 * the first angle of y; the incoming a and the escape flag are ignored.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class HslRadiusAngle0: Lanralor.Dependz.MdnReducer <Configuration>
{
   public override string Description
   {
      get { return "l = y.r, h = (y.u[ 0 ] * 2 / pi).FractionalPart( nomirror )"; }
   }
   
   public override Dependz.Color.ColorDeterminant Reduce (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri, bool hasEscaped )
   {
      // Dividing by Pi2 and keeping only the fractional part drops whole multiples, so ratios 0.25
      // and 1.25 give the same h.
      var h = ( y.GetAngle( 0 ) / Pi2 ).FractionalPart( false );
      
      return new ( y.RadiusA, h );
   }
}
