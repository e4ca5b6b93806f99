/*
 * Keeps the smallest distance between x and y seen across Accumulate calls.
 * GetInitialAccumulatedReducedMdn supplies the starting value, and each call keeps the lower of
 * the new distance and a.Main.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class DomainCodomainMinimumDistance : MdnReducerWithAccumulator<DummyScriptConfiguration>
   {
      public override string Description { get; } = $"Accumulate: x.Distance( y ).Lowest( a )";

      public override ColorDeterminant GetInitialAccumulatedReducedMdn()
      {
         // Double.MaxValue is the starting value, so the first finite distance replaces it; a
         // distance of 2.5 becomes the new minimum.
         return new ColorDeterminant( Double.MaxValue );
      }

      public override ColorDeterminant Accumulate( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri )
      {
         // Replace keeps the rest of a and updates only its main value.
         return a.Replace( MathLib.Lowest( x.Distance( y ) , a.Main ) );
      }
   }
}
