/*
 * On every step, adds Exp of minus the sum of the current and previous escape values; neither the
 * threshold nor the points are read.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class SmoothieEvEvpAccumulator: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulator <Configuration>
{
   public override string Description
   {
      get { return "Accumulate: a + (-ev - evp).Exp"; }
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      // Example: ev 2 and evp 1 add Exp(-3).
      return a.Add( ( -ev - evp ).Exp() );
   }
}
