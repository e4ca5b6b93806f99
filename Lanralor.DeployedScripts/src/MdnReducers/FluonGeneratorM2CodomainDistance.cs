/*
 * Colors by the distance between the configured generator constant M2 and the final codomain point
 * y.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class FluonGeneratorM2CodomainDistance : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description { get; } = $"m2.Distance( y )";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // x, the escape values and the escape flag are not used.
         return a.Replace( fc.FluonGeneratorM2.Distance( y ) );
      }
   }
}
