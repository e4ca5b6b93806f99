/*
 * Folds the components of y into one value. For each component, it halves the sum of that
 * component divided by y.ra and the running result, and passes the sum through SqrtS. The final
 * result is then scaled back by y.ra.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class ProgressiveSum: Lanralor.Dependz.MdnReducer <Configuration>
{
   public override string Description
   {
      get { return "y.r * ((y[ i ] / y.r + s) / 2).SqrtS.Loop( Dimensions ); s0 = 0"; }
   }
   
   public override Dependz.Color.ColorDeterminant Reduce (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri, bool hasEscaped )
   {
      return a.Replace( Reduce( y ) );
   }
   
   static double Reduce ( Got.Libraries.Mdn y )
   {
      var s = 0.0;

      // Order matters because each step feeds the previous s forward, so later components are
      // folded in after earlier ones. With zero dimensions the loop is skipped and the result is
      // 0.
      for ( var i = 0; i < y.Dimensions; i++ )
         s = ( y[ i ] / y.ra + s ).Half().SqrtS();

      return s * y.ra;
   }
}
