/*
 * Folds a point into a repeating cell. MathLib.Rest reduces the coordinate on the configured width
 * axis by S1 and the one on the height axis by S2, and both results are then written back
 * together. Validate refuses periods within epsilon of zero, since each one becomes a Rest
 * divisor.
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
    public class StratumPeriod : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "Stratum: (sx % s1, sy % s2)";
        }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "StratumPeriod: DomainProjectorS1 == 0" );

            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS2 ) )
                throw new ArgumentException( "StratumPeriod: DomainProjectorS2 == 0" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // The configuration chooses which two axes form the stratum, so this projector can
            // work on any pair of axes.
            int axisWidth = fc.AxisIndexForStratumWidth;
            int axisHeight = fc.AxisIndexForStratumHeight;

            double sxRest = MathLib.Rest( x[ axisWidth ], fc.DomainProjectorS1 );
            double syRest = MathLib.Rest( x[ axisHeight ], fc.DomainProjectorS2 );

            // Both rests are computed before either is written, so the height rest is taken from
            // the unchanged point.
            x.SetOnAxes( axisWidth, sxRest, axisHeight, syRest );

            return x;
        }
    }
}
