/*
 * Reduces an input to a unit value as the absolute arctangent over half pi, the Description's
 * |atan(rs) * 2 / pi|.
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
    public class AtanAbsAsymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "|rs.Atan * 2 / pi|"; }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            // Arctangent stays strictly between minus and plus half pi, so the result lies in [0,
            // 1); x = 1 gives (pi / 4) / (pi / 2) = 0.5.
            return MathLib.Abs( MathLib.Atan( x ) / MathLib.Pi1_2 );
        }
    }
}
