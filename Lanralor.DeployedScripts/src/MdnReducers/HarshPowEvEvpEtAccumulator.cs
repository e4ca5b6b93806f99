/*
 * On each call, adds one minus a power of the change ev - evp, divided by a power of the escape
 * threshold, to the color determinant a. The exponents come from MdnReducerS1 and MdnReducerS2.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshPowEvEvpEtAccumulator : MdnReducerWithAccumulator<DummyScriptConfiguration>
   {
      public override string Description => $"Accumulate: a + 1 - (ev - evp) ^ s1 / et ^ s2";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );
         // Both exponents must differ from zero by more than the equality epsilon.
         if( fc.MdnReducerS1.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshPowEvEvpEtAccumulator: MdnReducerS1 == 0" );
         if( fc.MdnReducerS2.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshPowEvEvpEtAccumulator: MdnReducerS2 == 0" );
      }

      public override ColorDeterminant Accumulate( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri )
      {
         var et = fc.EscapeThreshold;

         var evMinusEvp = ev - evp;
         // When the two powers are equal, the term added to a is 0.
         return a.Add( 1 - evMinusEvp.PowA( fc.MdnReducerS1 ) / et.PowA( fc.MdnReducerS2 ) );
      }
   }
}
