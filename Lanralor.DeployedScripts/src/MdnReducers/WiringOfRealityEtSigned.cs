/*
 * On each step, adds one minus LoopLnA of the change in escape value divided by a cached LoopLnS
 * of the escape threshold. Validate demands a positive integer MdnReducerS1, InitializeGlobalState
 * fills the cache once, and Accumulate divides by it on every call.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class WiringOfRealityEtSigned: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulatorThatAvoidsEvEvpConvergence <Configuration>
{
   /// <summary>
   /// Holds et.LoopLnS(s1 - 1). It is zero until InitializeGlobalState runs, so that call has to
   /// come before any Accumulate.
   /// </summary>
   double
      EtLoopLn;
      
   public override string Description
   {
      get { return "Accumulate: a + 1 - (ev - evp).LoopLnA( s1 ) / et.LoopLnS( s1 - 1 )"; }
   }
   
   public override void Validate ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      base.Validate( fc );
      
      if ( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
         throw new System.ArgumentException( "WiringOfRealityEtSigned: MdnReducerS1 <= 0 || !IsInteger( MdnReducerS1 )" );
   }

   public override void InitializeGlobalState ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      var et = fc.EscapeThreshold;
      var s1 = ( int )fc.MdnReducerS1;
      
      // Only the threshold term goes through LoopLnS. The per-step term in Accumulate uses
      // LoopLnA, and with s1 rather than s1 - 1.
      EtLoopLn = et.LoopLnS( s1 - 1 );
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      // The integer cast is exact, guaranteed by the IsInteger check in Validate.
      var s1 = ( int )fc.MdnReducerS1;

      return a.Add( 1 - ( ev - evp ).LoopLnA( s1 ) / EtLoopLn );
   }
}
