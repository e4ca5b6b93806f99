/*
 * Keeps the input inside a disc of radius S1 around the origin of the stratum coordinates and
 * replaces it with the fixed value S2 outside that disc.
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
    public class CutoffByStratumRadiusPowAbs : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius <= s1 ? rs : s2; radius = (sx ^ 2 + sy ^ 2).Sqrt; s2 = [0...1]";
        }

        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S2 is returned as the reduced value outside the disc, so it must itself be a unit
            // value; anything else is rejected with an ArgumentException prefixed by the
            // configuration name.
            if( crp.S2 < 0 || crp.S2 > 1 )
                throw new ArgumentException( crp.Name + ": crp.S2 < 0 || crp.S2 > 1" );
        }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );

            // The boundary counts as inside: the stratum point (3, 4) has radius 5, so with S1 = 5
            // the input x is kept, while with S1 = 4.9 the result is S2.
            if( radius <= crp.S1 )
                return x;

            return crp.S2;
        }
    }
}
