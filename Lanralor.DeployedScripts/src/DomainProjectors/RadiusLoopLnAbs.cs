/*
 * Replaces a point's radius with MathLib.LoopLnA, using an integer count taken from S1. Validate
 * must accept S1 before Project casts it to int.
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
    public class RadiusLoopLnAbs : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = x.r.LoopLnA( s1 )"; }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // Only positive whole numbers pass: S1 = 4 is accepted, while 0, -1 and 1.5 throw.
            if( fc.DomainProjectorS1 <= 0 || !MathLib.IsInteger( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "RadiusLoopLnAbs: DomainProjectorS1 <= 0 || !IsInteger( DomainProjectorS1 )" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // S1 has been checked as an integer, so the cast keeps its value; for example, 4.0
            // becomes 4.
            int looper = ( int )fc.DomainProjectorS1;

            x.RadiusA = MathLib.LoopLnA( x.RadiusA, looper );

            return x;
        }
    }
}
