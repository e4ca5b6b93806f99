/*
 * On each step, adds Exp of minus the escape value minus half the reciprocal of l, its change from
 * the previous escape value.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class SmoothieEvEvEvpAccumulator: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulator <Configuration>
{
   public override string Description
   {
      get { return "Accumulate: a + (l == 0 ? 0 : (-ev - 0.5 / l).Exp); l = |ev - evp|"; }
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      var l = ( ev - evp ).Abs();

      // When l is within epsilon of zero, the step adds 0 and 0.5 / l is never evaluated. Example:
      // ev 3 and evp 2.5 give an l of 0.5 and add Exp(-4).
      return a.Add( l.IsZeroWithinEps() ? 0 : ( -ev - 0.5 / l ).Exp() );
   }
}
