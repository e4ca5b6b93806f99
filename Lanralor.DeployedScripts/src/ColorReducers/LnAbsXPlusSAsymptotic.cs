/*
 * Compresses the input's magnitude through a logarithm offset by S1, then maps the result with x /
 * (S2 + x) into [0, 1).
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
    public class LnAbsXPlusSAsymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "x / (s2 + x); x = |(s1 + |rs|).LnA|"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S2 below 1 is rejected because ReduceAsymptoticallyToUnitary relies on it to keep
            // its quotient bounded.
            if( crp.S2 < 1 )
                throw new ArgumentException( crp.Name + ": crp.S2 < 1" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            x = MathLib.Abs( MathLib.LnA( crp.S1 + MathLib.Abs( x ) ) );

            // After Abs, x is at least 0 and S2 is at least 1, so the denominator is at least 1
            // and the result lies in [0, 1); with S2 = 1, x = 3 gives 0.75.
            return x / ( crp.S2 + x );
        }
    }
}
