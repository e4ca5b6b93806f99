using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   /// <summary>
   /// Reducers in this file take one raw value from the final codomain point y and ignore every
   /// other input.
   /// </summary>
   public class Cartesian1 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y[ 0 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // y.a must have at least one component; the value replaces the accumulator's main value.
         return a.Replace( y.a[ 0 ] );
      }
   }

   public class Cartesian2 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y[ 1 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         return a.Replace( y.a[ 1 ] );
      }
   }

   public class Cartesian3 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y[ 2 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Needs y to carry at least three components, otherwise indexing fails.
         return a.Replace( y.a[ 2 ] );
      }
   }

   public class Angle1 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y.u[ 0 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // The cast requires y to be an Mpf at runtime; any other Mdn type throws
         // InvalidCastException.
         return a.Replace( ( ( Mpf )y ).u[ 0 ] );
      }
   }

   public class Angle2 : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y.u[ 1 ]";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Same cast requirement as Angle1, and u must have at least two entries.
         return a.Replace( ( ( Mpf )y ).u[ 1 ] );
      }
   }

   public class CartesiansSum : MdnReducer<DummyScriptConfiguration>
   {
      public override string Description => $"y.CartesiansSum";

      public override ColorDeterminant Reduce( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         return a.Replace( y.CartesiansSum() );
      }
   }
}
