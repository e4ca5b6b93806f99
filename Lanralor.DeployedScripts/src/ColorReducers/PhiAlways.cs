/*
 * Reduces a raw value to a color level through the PhiAlways extension on double, reading only S1.
 * Validate runs the base checks first, then refuses an S1 within epsilon of zero.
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
    public class PhiAlways : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs.PhiAlways( s1 ); PhiAlways = rs >= 0 ? (s1 ^ 2 / (rs + |s1|)) : (s1 ^ 2 / (rs - |s1|))"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // By the Description's formula, an input of 0 with S1 at zero would give 0 over 0.
            if( MathLib.IsZeroWithinEps( crp.S1 ) )
                throw new ArgumentException( crp.Name + ": crp.S1 == 0" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            return x.PhiAlways( crp.S1 );
        }
    }
}
