/*
 * Computes a fraction as the iteration index ri plus one, less s2 times LoopLnA of ev with count
 * s1. Nothing is cached, so each call reads both values from the configuration.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshRiLnEv : FractionalIterations<DummyScriptConfiguration>
   {
      public override string Description { get; } = $"ri + 1 - s2 * ev.LoopLnA( s1 )";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         // Checking IsInteger here makes the later int cast exact, so 3.0 becomes 3.
         if( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
            throw new ArgumentException( $"HarshRiLnEv: LnA Count <= 0 || !IsInteger( LnA Count )" );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var s1 = ( int )fc.MdnReducerS1;
         var s2 = fc.MdnReducerS2;

         return ri + 1 - s2 * ev.LoopLnA( s1 );
      }
   }
}
