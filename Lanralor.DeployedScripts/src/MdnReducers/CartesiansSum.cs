/*
 * Replaces the color determinant's value with y.CartesiansSum(). The domain point, the previous
 * point, the escape values and the escape flag are all ignored.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class CartesiansSum : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y.CartesiansSum";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         return a.Replace( y.CartesiansSum() );
      }
   }
}
