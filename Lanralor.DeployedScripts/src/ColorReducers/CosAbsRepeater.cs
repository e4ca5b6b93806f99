/*
 * Repeats a reducer input as the absolute cosine of a scaled and shifted angle, so the result
 * swings between 0 and 1.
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
    public class CosAbsRepeater : RepeatedColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "(2 * pi * rs * s1 + s2).Cos.Abs"; }

        protected override double ApplyUnitaryRepeater( IFx fx, IFc fc, ICrp crp, double x )
        {
            // S1 scales the frequency and S2 shifts the phase; with S1 = 1 and S2 = 0, x = 0.25
            // gives |cos(pi / 2)| = 0 and x = 0.5 gives |cos(pi)| = 1.
            return MathLib.Abs( MathLib.Cos( MathLib.Pi2 * x * crp.S1 + crp.S2 ) );
        }
    }
}
