/*
 * Colors by the distance between the final codomain point y and its domain point x, as measured by
 * Mdn.Distance.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class DomainCodomainDistance : MdnReducer<DummyScriptConfiguration>
   {
      /// <summary>
      /// This getter is set once, when the object is built.
      /// </summary>
      public override string Description { get; } = $"x.Distance( y )";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         return a.Replace( x.Distance( y ) );
      }
   }
}
