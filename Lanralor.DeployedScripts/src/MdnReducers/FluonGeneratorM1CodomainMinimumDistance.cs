/*
 * Keeps the smallest distance between M1 and y seen across Accumulate calls, starting from
 * GetInitialAccumulatedReducedMdn.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class FluonGeneratorM1CodomainMinimumDistance : MdnReducerWithAccumulator<DummyScriptConfiguration>
   {
      public override string Description { get; } = $"Accumulate: m1.Distance( y ).Lowest( a )";

      public override ColorDeterminant GetInitialAccumulatedReducedMdn()
      {
         // Double.MaxValue is the starting value, so the first finite distance replaces it.
         return new ColorDeterminant( Double.MaxValue );
      }

      public override ColorDeterminant Accumulate( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri )
      {
         // Example: a.Main = 3 and a new distance of 1.2 keep 1.2; a later distance of 2 leaves
         // 1.2 unchanged.
         return a.Replace( MathLib.Lowest( fc.FluonGeneratorM1.Distance( y ) , a.Main ) );
      }
   }
}
