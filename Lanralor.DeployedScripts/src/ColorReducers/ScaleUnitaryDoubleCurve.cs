/*
 * Hands the value, together with the curve parameters S1 and S2, to
 * MathLib.ScaleUnitaryDoubleCurve. Validate first runs the base checks and then confines both
 * parameters to the open interval (-1, 1).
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
    public class ScaleUnitaryDoubleCurve : NonLinearOnUnitaryColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs.ScaleUnitaryDoubleCurve( s1, s2 )"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // Both bounds are exclusive: S1 = 0.99 or -0.5 passes, while S1 = 1 or -1 throws with
            // the reducer's Name in the message.
            if( crp.S1 <= -1 || crp.S1 >= 1 )
                throw new ArgumentException( crp.Name + ": crp.S1 <= -1 || crp.S1 >= 1" );

            // S2 gets the same open-interval check, and it is reached only once S1 has passed.
            if( crp.S2 <= -1 || crp.S2 >= 1 )
                throw new ArgumentException( crp.Name + ": crp.S2 <= -1 || crp.S2 >= 1" );
        }

        protected override double ApplyNonLinearUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            return MathLib.ScaleUnitaryDoubleCurve( x, crp.S1, crp.S2 );
        }
    }
}
