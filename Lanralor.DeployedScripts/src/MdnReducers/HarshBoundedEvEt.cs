/*
 * The ratio of ev to EscapeThreshold is flipped by escape. Escaped points get ev over threshold,
 * and the rest get threshold over ev. Validate first requires an escaper name and a nonzero
 * threshold.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshBoundedEvEt : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"escaped ? (ev / et) : (et / ev)";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         // The escaper name must be non-empty.
         if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
            throw new ArgumentException( $"HarshBoundedEvEt: MdnEscaperName is missing" );

         // A threshold within epsilon of zero is refused because Reduce divides by it for escaped
         // points.
         if( fc.EscapeThreshold.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshBoundedEvEt: EscapeThreshold == 0" );
      }

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Example: with threshold 4, an escaped point with ev = 8 gives 2, and a point that has
         // not escaped with ev = 2 also gives 2.
         return a.Replace( hasEscaped ? ( ev / fc.EscapeThreshold ) : ( fc.EscapeThreshold / ev ) );
      }
   }
}
