/*
 * Computes an iteration fraction as one minus LoopLnA of ev with count s1, over LoopLnA of et with
 * count s1 - 1. InitializeGlobalState caches that denominator before iterations run.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshLnEvLnEt : FractionalIterations<DummyScriptConfiguration>
   {
      double EtLoopLn;

      public override string Description { get; } = $"1 - ev.LoopLnA( s1 ) / et.LoopLnA( s1 - 1 )";

      public override void InitializeGlobalState( IFluonConfiguration fc )
      {
         var et = fc.EscapeThreshold;
         // No Validate checks MdnReducerS1 here, so the cast truncates a fractional value: 2.7
         // becomes 2.
         var s1 = ( int )fc.MdnReducerS1;

         EtLoopLn = et.LoopLnA( s1 - 1 );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var s1 = ( int )fc.MdnReducerS1;

         return 1.0 - ev.LoopLnA( s1 ) / EtLoopLn;
      }
   }
}
