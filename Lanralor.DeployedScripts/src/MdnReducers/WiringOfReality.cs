/*
 * On each step, adds one minus the ratio of LoopLnA of the change in escape value to a cached
 * LoopLnA of the escape threshold. Validate requires MdnReducerS1 to be a positive integer.
 * InitializeGlobalState computes the threshold term once, and Accumulate reuses it on every step.
 */
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class WiringOfReality: Lanralor.Dependz.MdnReducers.MdnReducerWithAccumulatorThatAvoidsEvEvpConvergence <Configuration>
{
   /// <summary>
   /// Holds et.LoopLnA(s1 - 1). It stays 0 until InitializeGlobalState runs, so that call must come
   /// before Accumulate.
   /// </summary>
   double
      EtLoopLn;
      
   public override string Description
   {
      get { return "Accumulate: a + 1 - (ev - evp).LoopLnA( s1 ) / et.LoopLnA( s1 - 1 )"; }
   }
   
   public override void Validate ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      base.Validate( fc );
      
      if ( fc.MdnReducerS1 <= 0 || !fc.MdnReducerS1.IsInteger() )
         throw new System.ArgumentException( "WiringOfReality: MdnReducerS1 <= 0 || !IsInteger( MdnReducerS1 )" );
   }

   public override void InitializeGlobalState ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      var et = fc.EscapeThreshold;
      var s1 = ( int )fc.MdnReducerS1;
      
      // The denominator uses one less than s1: with an s1 of 3, the per-step term uses 3 and this
      // cached value uses 2.
      EtLoopLn = et.LoopLnA( s1 - 1 );
   }
   
   public override Dependz.Color.ColorDeterminant Accumulate (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp,
      double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri )
   {
      // The cast is exact because Validate accepted only integer values.
      var s1 = ( int )fc.MdnReducerS1;

      return a.Add( 1 - ( ev - evp ).LoopLnA( s1 ) / EtLoopLn );
   }
}
