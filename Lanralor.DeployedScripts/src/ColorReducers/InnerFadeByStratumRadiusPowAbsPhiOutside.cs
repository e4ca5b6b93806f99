/*
 * Fades the input with the stratum radius in the same way as the plain inner fade, but first
 * passes the input through PhiOutside( 1 ), so input above one is accepted.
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
    public class InnerFadeByStratumRadiusPowAbsPhiOutside : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius >= s1 ? 0 : (rs.PhiOutside( 1 ) * (1 - (radius / s1) ^ s2)); radius = (sx ^ 2 + sy ^ 2).Sqrt";
        }

        /// <summary>
        /// Reports true, unlike the plain inner fade, because the input goes through PhiOutside( 1
        /// ) before it is scaled.
        /// </summary>
        public override bool SupportsSupraunitaryInputValues { get => true; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S1 is the divisor of the radius in ReduceToUnitary, so zero and negative values are
            // rejected with an ArgumentException prefixed by the configuration name.
            if( crp.S1 <= 0 )
                throw new ArgumentException( crp.Name + ": crp.S1 <= 0" );
        }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );

            if( radius >= crp.S1 )
                return 0;

            // With S1 = 10, S2 = 1 and radius 2, the PhiOutside( 1 ) value is scaled by 1 - 0.2 =
            // 0.8.
            return x.PhiOutside( 1 ) * ( 1.0 - MathLib.PowA( radius / crp.S1, crp.S2 ) );
        }
    }
}
