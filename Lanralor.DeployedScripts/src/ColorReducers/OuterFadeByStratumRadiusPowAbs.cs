/*
 * Keeps the input inside radius S1 of the origin of the stratum coordinates, and beyond that
 * radius divides it by a power of one plus the distance past S1.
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
    public class OuterFadeByStratumRadiusPowAbs : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius <= s1 ? rs : (rs / (1 + radius - s1) ^ s2)); radius = (sx ^ 2 + sy ^ 2).Sqrt; s1 > 0";
        }

        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            if( crp.S1 <= 0 )
                throw new ArgumentException( crp.Name + ": crp.S1 <= 0" );
        }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );
            
            if( radius <= crp.S1 )
                return x;

            // Past S1 the base 1 + radius - S1 exceeds 1, so with S2 above 0 the input shrinks; S1
            // = 2, S2 = 2 and radius 4 give 3 ^ 2 = 9, so the result is x / 9. At radius S1 the
            // base is 1, so the fade starts without a jump.
            return x / MathLib.PowA( 1.0 + radius - crp.S1, crp.S2 );
        }
    }
}
