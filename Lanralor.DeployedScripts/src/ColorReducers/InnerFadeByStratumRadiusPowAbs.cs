/*
 * Fades the input with its distance from the origin of the stratum coordinates, reaching 0 at
 * radius S1 and staying 0 beyond it.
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
    public class InnerFadeByStratumRadiusPowAbs : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius >= s1 ? 0 : (rs * (1 - (radius / s1) ^ s2)); radius = (sx ^ 2 + sy ^ 2).Sqrt";
        }

        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );

            if( radius >= crp.S1 )
                return 0;

            // S2 shapes the fade: with S1 = 10, S2 = 2 and radius 5, x is scaled by 1 - 0.5 ^ 2 =
            // 0.75; a larger S2 keeps more of x at any radius inside the disc.
            return x * ( 1.0 - MathLib.PowA( radius / crp.S1, crp.S2 ) );
        }
    }
}
