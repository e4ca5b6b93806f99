/*
 * Tracks, across iterations, the smallest distance from the configured domain origin to y, and
 * carries it in the accumulator's main value.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class OriginCodomainMinimumDistance: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulator <Configuration>
{
   public override string Description
   {
      get { return "Accumulate: DomainOrigin.Distance( y ).Lowest( a )"; }
   }
   
   public override Dependz.Color.ColorDeterminant GetInitialAccumulatedReducedMdn ()
   {
      // Seeding with double.MaxValue lets the first finite distance take its place.
      return new ( double.MaxValue );
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      // Distances 3, 1 and 2 on successive calls leave the main value at 3, then 1, then 1.
      return a.Replace( fc.DomainOrigin.Distance( y ).Lowest( a.Main ) );
   }
}
