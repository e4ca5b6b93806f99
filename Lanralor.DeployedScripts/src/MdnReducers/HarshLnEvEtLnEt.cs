/*
 * Computes an iteration fraction as one minus s2 times LoopLnA of ev - et, divided by LoopLnA of
 * et taken with one step fewer. Validate requires MdnReducerS1 to be a positive integer.
 * InitializeGlobalState caches the denominator once, and IterationFraction then reuses it for
 * every pixel.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshLnEvEtLnEt : FractionalIterationsThatAvoidsEvEtConvergence<DummyScriptConfiguration>
   {
      double EtLoopLn;

      public override string Description { get; } = $"1 - s2 * (ev - et).LoopLnA( s1 ) / et.LoopLnA( s1 - 1 )";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         if( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
            throw new ArgumentException( $"HarshLnEvEtLnEt: MdnReducerS1 <= 0 || !IsInteger( MdnReducerS1 )" );
      }

      public override void InitializeGlobalState( IFluonConfiguration fc )
      {
         var et = fc.EscapeThreshold;
         var s1 = ( int )fc.MdnReducerS1;

         // Using s1 - 1 means s1 = 1 calls LoopLnA with 0, and the cached value stays fixed until
         // this method runs again.
         EtLoopLn = et.LoopLnA( s1 - 1 );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var et = fc.EscapeThreshold;
         var s1 = ( int )fc.MdnReducerS1;
         var s2 = fc.MdnReducerS2;

         var evMinusEt = ev - et;
         return 1.0 - s2 * evMinusEt.LoopLnA( s1 ) / EtLoopLn;
      }
   }
}
