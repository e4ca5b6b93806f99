/*
 * Raises each point to S2 with PowDnD1A, passes the result through PhiOutside with S1, and adds
 * M1. Validate rejects an S1 within epsilon of zero first.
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
    public class PhiOutside : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "(x ^ s2).PhiOutside( s1 ) + m1; PhiOutside = |x| <= s1 ? (x) : (s1 ^ 2 / x)"; }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // The Description gives |x| <= s1 ? x : s1 ^ 2 / x, so with S1 = 0 every point except
            // the origin would map to zero.
            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "PhiOutside: DomainProjectorS1 == 0" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // The power comes first and M1 is added last, so M1 shifts the point that PhiOutside
            // has already folded.
            return x.PowDnD1A( fc.DomainProjectorS2 ).PhiOutside( fc.DomainProjectorS1 ) + fc.DomainProjectorM1;
        }
    }
}
