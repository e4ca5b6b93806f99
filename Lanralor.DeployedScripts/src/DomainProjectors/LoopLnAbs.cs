/*
 * Shifts each point by M1, then applies the Mdn method LnA with an integer count taken from S1.
 * Validate must accept S1 before Project casts it to int.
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
    public class LoopLnAbs : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "(x - m1).LnA( s1 )"; }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // S1 must be a positive whole number, so 3 passes while 0, -2 or 2.5 throw.
            if( fc.DomainProjectorS1 <= 0 || !MathLib.IsInteger( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "LoopLnAbs: DomainProjectorS1 <= 0 || !IsInteger( DomainProjectorS1 )" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // Validate has already required an integer, so the cast drops no fraction; for
            // example, 3.0 becomes 3.
            int looper = ( int )fc.DomainProjectorS1;

            return ( x - fc.DomainProjectorM1 ).LnA( looper ); ;
        }
    }
}
