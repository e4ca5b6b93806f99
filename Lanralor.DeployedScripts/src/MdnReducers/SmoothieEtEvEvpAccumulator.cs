/*
 * On every step, adds Exp of the escape threshold minus both the current and the previous escape
 * values to the accumulator.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class SmoothieEtEvEvpAccumulator: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulator <Configuration>
{
   public override string Description
   {
      get { return "Accumulate: a + (et - ev - evp).Exp"; }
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

      // Example: et 4, ev 5 and evp 3 add Exp(-4).
      return a.Add( ( et - ev - evp ).Exp() );
   }
}
