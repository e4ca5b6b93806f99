/*
 * Scales a point's radius by S1, shifts it by S2, and keeps only what MathLib.FractionalPart
 * returns. The result is written back into the Mdn that was passed in.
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
    public class RadiusFractionalPart : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = (x.r * s1 + s2).FractionalPart( mirror )"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // The second argument is the MirrorWhenReducedColorFrequencyAndOffset flag, so the
            // setting named for color reduction also steers this FractionalPart call.
            x.RadiusA = MathLib.FractionalPart( x.RadiusA * fc.DomainProjectorS1 + fc.DomainProjectorS2, fc.MirrorWhenReducedColorFrequencyAndOffset );

            return x;
        }
    }
}
