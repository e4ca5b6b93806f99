/*
 * Replaces a point's radius with the cosine of radius * S1 + S2, changing the Mdn it receives and
 * returning it.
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
    public class RadiusCos : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = (x.r * s1 + s2).Cos"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // S1 scales and S2 shifts the radius before the cosine; for example, S1 = 2, S2 = 0
            // and radius 0 give cos(0) = 1.
            x.RadiusA = MathLib.Cos( x.RadiusA * fc.DomainProjectorS1 + fc.DomainProjectorS2 );

            return x;
        }
    }
}
