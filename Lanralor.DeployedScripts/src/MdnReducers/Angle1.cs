/*
 * Puts the first entry of u from the final codomain point y into the color determinant through
 * Replace.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class Angle1 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y.u[ 0 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // y has to be usable as an Mpf before u can be read, and all other inputs are ignored.
         return a.Replace( ( ( Mpf )y ).u[ 0 ] );
      }
   }
}
