/*
 * Rewrites a point's radius in place and returns the same Mdn. The new radius is rp / (S2 + rp),
 * where rp is x.ra put through MathLib.PowA with S1.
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
    public class RadiusAsymptotic : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.Radius = rp / (s2 + rp); rp = x.r ^ s1"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            double rp = MathLib.PowA( x.ra, fc.DomainProjectorS1 );

            // Example: with S2 = 1 and rp = 9 the new radius is 9 / 10 = 0.9. S2 is not validated
            // here.
            x.RadiusA = rp / ( fc.DomainProjectorS2 + rp );

            return x;
        }
    }
}
