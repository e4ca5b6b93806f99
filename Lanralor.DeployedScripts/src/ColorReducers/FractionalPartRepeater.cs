/*
 * Repeats a reducer input by taking the fractional part of the scaled and shifted value, mirrored
 * or not as the fluon configuration says.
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
    public class FractionalPartRepeater : RepeatedColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "(rs * s1 + s2).FractionalPart( mirror )"; }

        protected override double ApplyUnitaryRepeater( IFx fx, IFc fc, ICrp crp, double x )
        {
            // S1 scales and S2 shifts before the fractional part is taken: x = 0.7, S1 = 2 and S2
            // = 0.1 give 1.5.
            return MathLib.FractionalPart( x * crp.S1 + crp.S2, fc.MirrorWhenReducedColorFrequencyAndOffset );
        }
    }
}
