using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   /// <summary>
   /// This reducer takes one raw value from the final codomain point y and ignores every
   /// other input.
   /// </summary>
   public class Cartesian1 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y[ 0 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // y.a must have at least one component; the value replaces the accumulator's main value.
         return a.Replace( y.a[ 0 ] );
      }
   }
}
