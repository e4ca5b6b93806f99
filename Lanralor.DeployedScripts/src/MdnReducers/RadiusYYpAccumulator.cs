/*
 * On each accumulation step, adds the radius of the step from yp to y plus the configured offset
 * S1.
 */
namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class RadiusYYpAccumulator: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulator <Configuration>
{
   public override string Description
   {
      get { return "Accumulate: a + (y - yp).r + s1"; }
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      // With a step radius of 0.5 and an S1 of 0.1, the accumulator grows by 0.6; over n steps, S1
      // alone adds n times S1.
      return a.Add( ( y - yp ).RadiusA + fc.MdnReducerS1 );
   }
}
