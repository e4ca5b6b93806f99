/*
 * Expresses the escape value ev as a ratio to EscapeThreshold, the other way round for escaped
 * points. Escaped points get threshold over ev, and the rest get ev over threshold. Validate first
 * requires an escaper name and a nonzero threshold.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshBoundedEtEv : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"escaped ? (et / ev) : (ev / et)";

      public override void Validate( IFluonConfiguration fc )
      {
         base.Validate( fc );

         // The escaper name must be non-empty.
         if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
            throw new ArgumentException( $"HarshBoundedEtEv: MdnEscaperName is missing" );

         // A threshold within epsilon of zero is refused because Reduce divides by it for points
         // that have not escaped.
         if( fc.EscapeThreshold.IsZeroWithinEps() )
            throw new ArgumentException( $"HarshBoundedEtEv: EscapeThreshold == 0" );
      }

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Example: with threshold 4, an escaped point with ev = 8 gives 0.5, and a point that has
         // not escaped with ev = 2 also gives 0.5.
         return a.Replace( hasEscaped ? ( fc.EscapeThreshold / ev ) : ( ev / fc.EscapeThreshold ) );
      }
   }
}
