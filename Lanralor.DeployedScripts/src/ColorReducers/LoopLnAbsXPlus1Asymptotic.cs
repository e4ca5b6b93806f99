/*
 * Passes the input's magnitude through LoopLnAbsXPlus1, repeated S1 times as the Description gives
 * it, then maps the result with x / (S2 + x) into [0, 1).
 */
using System;
using Got.Libraries;
using System.Collections.Concurrent;
using System.Numerics;

using IPxCtx = Lanralor.Dependz.IPixelContext;
using IFx = Lanralor.Dependz.IFluonContext;
using IFc = Lanralor.Dependz.IFluonConfiguration;
using ICrp = Lanralor.Dependz.IColorReducerConfiguration;

using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.ColorReducers;

namespace Lanralor.DeployedScripts.ColorReducers
{
    public class LoopLnAbsXPlus1Asymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "x / (s2 + x); x = |rs.LoopLnAbsXPlus1( s1 )|; LoopLnAbsXPlus1 = ((1 + |x|).Ln).Loop( s1 )";
        }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S1 is cast to an int loop count, so it must be a whole number above zero; a
            // fractional value such as 2.5 would otherwise be cut to 2 by the cast.
            if( crp.S1 <= 0 || !MathLib.IsInteger( crp.S1 ) )
                throw new ArgumentException( crp.Name + ": crp.S1 <= 0 || !IsInteger( crp.S1 )" );

            // An S2 of at least 1 keeps the denominator of x / (S2 + x) at least 1, once Abs has
            // made x non-negative.
            if( crp.S2 < 1 )
                throw (new ArgumentException( crp.Name + ": crp.S2 < 1" )); 
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            int looper = ( int )crp.S1;

            x = MathLib.Abs( MathLib.LoopLnAbsXPlus1( x, looper ) );
            return x / ( crp.S2 + x );
        }
    }
}
