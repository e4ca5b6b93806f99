/*
 * On every step, adds Exp of minus the sum of the current escape value, the previous one and the
 * escape threshold.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class SmoothieEvEvpEtAccumulator: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulator <Configuration>
{
   public override string Description
   {
      get { return "Accumulate: a + (-ev - evp - et).Exp"; }
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      var et = fc.EscapeThreshold;

      // Example: ev 2, evp 1 and et 4 add Exp(-7); et shifts every term's exponent by the same
      // amount.
      return a.Add( ( -ev - evp - et ).Exp() );
   }
}
