/*
 * Computes a fraction as ri + 1 less s2 times LoopLnA of ev - et, over LoopLnA of et, both with
 * count s1. Validate requires a positive integer MdnReducerS1, InitializeGlobalState caches the
 * denominator, and IterationFraction reuses it.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshRiLnEvEtLnEt : FractionalIterationsThatAvoidsEvEtConvergence<DummyScriptConfiguration>
   {
      double EtLoopLn;

      public override string Description { get; } = $"ri + 1 - s2 * (ev - et).LoopLnA( s1 ) / et.LoopLnA( s1 )";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         if( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
            throw new ArgumentException( $"HarshRiLnEvEtLnEt: LnA Count <= 0 || !IsInteger( LnA Count )" );
      }

      public override void InitializeGlobalState( IFluonConfiguration fc )
      {
         var et = fc.EscapeThreshold;
         var s1 = ( int )fc.MdnReducerS1;

         // Unlike HarshLnEvEtLnEt, the count here is s1 itself, not s1 - 1.
         EtLoopLn = et.LoopLnA( s1 );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Reads et and s1 again on each call, so they must match the values used when EtLoopLn
         // was cached.
         var et = fc.EscapeThreshold;
         var s1 = ( int )fc.MdnReducerS1;
         var s2 = fc.MdnReducerS2;

         var evMinusEt = ev - et;
         return ri + 1 - s2 * evMinusEt.LoopLnA( s1 ) / EtLoopLn;
      }
   }
}
