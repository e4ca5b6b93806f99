/*
 * Reshapes a domain value: it is raised by PowDnD1A with S2, passed through PhiAlways with S1,
 * then shifted by M1. Validate runs the base checks before refusing an S1 within epsilon of zero.
 */
using System;
using Got.Libraries;
using System.Collections.Concurrent;
using System.Numerics;

using IPxCtx = Lanralor.Dependz.IPixelContext;
using IFx = Lanralor.Dependz.IFluonContext;
using IFc = Lanralor.Dependz.IFluonConfiguration;

using Mdn = Got.Libraries.Mdn;

using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.DomainProjectors
{
    public class PhiAlways : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "(x ^ s2).PhiAlways( s1 ) + m1; PhiAlways = rs >= 0 ? (s1 ^ 2 / (rs + |s1|)) : (s1 ^ 2 / (rs - |s1|))"; }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // PhiAlways divides S1 squared by a sum built from S1, so a zero S1 would make every
            // result zero or undefined.
            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "PhiAlways: DomainProjectorS1 == 0" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // M1 is added after PhiAlways, so it shifts the output rather than the input; with M1
            // at 0 the result is just the reshaped value.
            return x.PowDnD1A( fc.DomainProjectorS2 ).PhiAlways( fc.DomainProjectorS1 ) + fc.DomainProjectorM1;
        }
    }
}
