/*
 * On each step, adds one minus LoopLnS of the change in escape value divided by a cached LoopLnS
 * of the escape threshold. Validate demands a positive integer MdnReducerS1, InitializeGlobalState
 * fills the cache, and Accumulate reads it on every call.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class WiringOfRealityEvEtSigned: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulatorThatAvoidsEvEvpConvergence <Configuration>
{
   /// <summary>
   /// Holds et.LoopLnS(s1 - 1). It is zero until InitializeGlobalState runs, so Accumulate depends
   /// on that call coming first.
   /// </summary>
   double
      EtLoopLn;
      
   public override string Description
   {
      get { return "Accumulate: a + 1 - (ev - evp).LoopLnS( s1 ) / et.LoopLnS( s1 - 1 )"; }
   }
   
   public override void Validate ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      base.Validate( fc );
      
      if ( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
         throw new System.ArgumentException( "WiringOfRealityEvEtSigned: MdnReducerS1 <= 0 || !IsInteger( MdnReducerS1 )" );
   }

   public override void InitializeGlobalState ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      var et = fc.EscapeThreshold;
      var s1 = ( int )fc.MdnReducerS1;
      
      // With an s1 of 2, this cached value uses 1 while each step uses 2; both terms go through
      // LoopLnS.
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
      // The integer check in Validate makes this cast exact.
      var s1 = ( int )fc.MdnReducerS1;

      return a.Add( 1 - ( ev - evp ).LoopLnS( s1 ) / EtLoopLn );
   }
}
