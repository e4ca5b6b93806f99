using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshRi : FractionalIterations<DummyScriptConfiguration>
   {
      public override string Description => $"ri";

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         return ri;
      }
   }

   public class HarshEv : FractionalIterations<DummyScriptConfiguration>
   {
      public override string Description => $"ev";

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         return ev;
      }
   }

   public class HarshBoundedEvEt : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"escaped ? (ev / et) : (et / ev)";

      /// <summary>
      /// Both checks run before rendering so that a missing escaper or a zero threshold fails up
      /// front instead of giving infinite or meaningless ratios per pixel.
      /// </summary>
      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
            throw new ArgumentException( $"HarshBoundedEvEt: MdnEscaperName is missing" );

         if( fc.EscapeThreshold.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshBoundedEvEt: EscapeThreshold == 0" );
      }

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Escaped points give ev/et, usually at or above 1; non-escaped give et/ev, so both
         // branches tend to land near or above 1. ev = 0 on the non-escaped branch still divides
         // by zero.
         return a.Replace( hasEscaped ? ( ev / fc.EscapeThreshold ) : ( fc.EscapeThreshold / ev ) );
      }
   }

   public class HarshBoundedEtEv : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"escaped ? (et / ev) : (ev / et)";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
            throw new ArgumentException( $"HarshBoundedEtEv: MdnEscaperName is missing" );

         if( fc.EscapeThreshold.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshBoundedEtEv: EscapeThreshold == 0" );
      }

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Mirror of HarshBoundedEvEt: escaped points map to et/ev. With et = 4 and ev = 8 this
         // gives 0.5.
         return a.Replace( hasEscaped ? ( fc.EscapeThreshold / ev ) : ( ev / fc.EscapeThreshold ) );
      }
   }

   public class HarshBoundedEvpEt : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"(escaped ? evp : ev) / et";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
            throw new ArgumentException( $"HarshBoundedEvpEt: MdnEscaperName is missing" );

         if( fc.EscapeThreshold.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshBoundedEvpEt: EscapeThreshold == 0" );
      }

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Escaped points use the previous escape value evp, the last one before crossing the
         // threshold, so the result is usually below 1.
         return a.Replace( ( hasEscaped ? evp : ev ) / fc.EscapeThreshold );
      }
   }

   public class HarshExpEv : FractionalIterations<DummyScriptConfiguration>
   {
      public override string Description => $"(-ev).Exp";

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Maps ev in [0, ∞) to (0, 1]; ev = 0 gives 1.
         return ( -ev ).Exp();
      }
   }

   public class HarshLnEvLnEt : FractionalIterations<DummyScriptConfiguration>
   {
      /// <summary>
      /// Cached once per render by InitializeGlobalState; IterationFraction reads it and assumes
      /// that ran first.
      /// </summary>
      double EtLoopLn;

      public override string Description { get; } = $"1 - ev.LoopLnA( s1 ) / et.LoopLnA( s1 - 1 )";

      public override void InitializeGlobalState( IFluonConfiguration fc )
      {
         var et = fc.EscapeThreshold;
         // Truncates MdnReducerS1; no validation here, so a non-integer or zero s1 is silently cut
         // down.
         var s1 = ( int )fc.MdnReducerS1;

         EtLoopLn = et.LoopLnA( s1 - 1 );
      }

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         var s1 = ( int )fc.MdnReducerS1;

         // Divides by the cached value, so an et whose LoopLnA gives 0 yields infinity or NaN.
         return 1.0 - ev.LoopLnA( s1 ) / EtLoopLn;
      }
   }

   public class HarshPowEvEvpEtAccumulator : MdnReducerWithAccumulator<DummyScriptConfiguration>
   {
      public override string Description => $"Accumulate: a + 1 - (ev - evp) ^ s1 / et ^ s2";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );
         // Both exponents are rejected at zero before rendering.
         if( fc.MdnReducerS1.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshPowEvEvpEtAccumulator: MdnReducerS1 == 0" );
         if( fc.MdnReducerS2.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshPowEvEvpEtAccumulator: MdnReducerS2 == 0" );
      }

      public override ColorDeterminant Accumulate( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri )
      {
         var et = fc.EscapeThreshold;

         var evMin = ev - evp;
         // Adds one term per iteration. With ev - evp = 2, s1 = 2, et = 4 and s2 = 1, the term is
         // 1 - 4/4 = 0.
         return a.Add( 1 - evMin.PowA( fc.MdnReducerS1 ) / et.PowA( fc.MdnReducerS2 ) );
      }
   }
}
