/*
 * Passes the raw component y.a[2] of the codomain point to the color determinant's Replace,
 * ignoring every other input.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class Cartesian3 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y[ 2 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // This needs y.a to hold an entry at index 2, so y must have at least three components.
         return a.Replace( y.a[ 2 ] );
      }
   }
}
