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

         // LoopLnA takes an integer count, so s1 must be a positive whole number before the cast
         // below.
         if( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
            throw new ArgumentException( $"HarshRiLnEv: LnA Count <= 0 || !IsInteger( LnA Count )" );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var s1 = ( int )fc.MdnReducerS1;
         var s2 = fc.MdnReducerS2;

         // Smooth iteration count. With ri = 10, s2 = 1 and ev.LoopLnA(s1) = 0.3, the result is
         // 10.7.
         return ri + 1 - s2 * ev.LoopLnA( s1 );
      }
   }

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

         // Computed once per render; it depends only on et and s1, not on per-pixel data.
         EtLoopLn = et.LoopLnA( s1 );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var et = fc.EscapeThreshold;
         var s1 = ( int )fc.MdnReducerS1;
         var s2 = fc.MdnReducerS2;

         // The base class avoids ev converging to et, keeping ev - et away from zero inside the
         // logarithm.
         var evMin = ev - et;
         return ri + 1 - s2 * evMin.LoopLnA( s1 ) / EtLoopLn;
      }
   }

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

         // Uses s1 - 1 logarithm passes, one fewer than the numerator, to match this formula; with
         // s1 = 1 that is zero passes.
         EtLoopLn = et.LoopLnA( s1 - 1 );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var et = fc.EscapeThreshold;
         var s1 = ( int )fc.MdnReducerS1;
         var s2 = fc.MdnReducerS2;

         var evMin = ev - et;
         return 1.0 - s2 * evMin.LoopLnA( s1 ) / EtLoopLn;
      }
   }
}
