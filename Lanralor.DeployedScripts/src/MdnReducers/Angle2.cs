/*
 * Puts the second entry of u from the final codomain point y into the color determinant through
 * Replace.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class Angle2 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y.u[ 1 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Index 1 needs u to hold at least two entries, and all other inputs are ignored.
         return a.Replace( ( ( Mpf )y ).u[ 1 ] );
      }
   }
}
