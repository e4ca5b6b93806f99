/*
 * Divides an escape value by EscapeThreshold. Escaped points use evp and the rest use ev, and
 * Validate first requires an escaper name and a nonzero threshold.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshBoundedEvpEt : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"(escaped ? evp : ev) / et";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         // The escaper name must be non-empty.
         if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
            throw new ArgumentException( $"HarshBoundedEvpEt: MdnEscaperName is missing" );

         // The threshold is the divisor for every point, so a value within epsilon of zero is
         // refused.
         if( fc.EscapeThreshold.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshBoundedEvpEt: EscapeThreshold == 0" );
      }

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Example: with threshold 4, an escaped point with evp = 2 gives 0.5, and a point that
         // has not escaped with ev = 3 gives 0.75.
         return a.Replace( ( hasEscaped ? evp : ev ) / fc.EscapeThreshold );
      }
   }
}
