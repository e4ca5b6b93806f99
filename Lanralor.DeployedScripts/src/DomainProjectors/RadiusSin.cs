/*
 * Replaces a point's radius with the sine of radius * S1 + S2 and returns the same Mdn it was
 * given.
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
    public class RadiusSin : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = (x.r * s1 + s2).Sin"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // Example: S1 = 1, S2 = 0 and radius pi / 2 give sin(pi / 2) = 1. Neither S1 nor S2 is
            // validated here.
            x.RadiusA = MathLib.Sin( x.RadiusA * fc.DomainProjectorS1 + fc.DomainProjectorS2 );

            return x;
        }
    }
}
