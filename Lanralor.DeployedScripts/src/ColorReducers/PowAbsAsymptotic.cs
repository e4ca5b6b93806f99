/*
 * Reduces a value in two steps: MathLib.PowA raises it to S1, then x / (S2 + x) is applied. The
 * inherited AsymptoticColorReducer decides when ReduceAsymptoticallyToUnitary runs and what
 * happens to its result.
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
    public class PowAbsAsymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "x / (s2 + x); x = rs ^ s1"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // A positive S2 keeps x / (S2 + x) from dividing by zero at x = 0.
            if( crp.S2 <= 0 )
                throw new ArgumentException( crp.Name + ": crp.S2 <= 0" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            x = MathLib.PowA( x, crp.S1 );
            // Example: with S2 = 1 and x = 3 the result is 3 / 4 = 0.75, and it approaches 1 as x
            // grows.
            return x / ( crp.S2 + x );
        }
    }
}
