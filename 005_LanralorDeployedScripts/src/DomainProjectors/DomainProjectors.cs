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

            // S1 is later cast to int as a loop count, so only positive whole numbers are
            // accepted; a fraction would be silently truncated.
            if( fc.DomainProjectorS1 <= 0 || !MathLib.IsInteger( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "LoopLnAbs: DomainProjectorS1 <= 0 || !IsInteger( DomainProjectorS1 )" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // Validate has already guaranteed S1 is a positive integer, so this cast loses
            // nothing.
            int looper = ( int )fc.DomainProjectorS1;

            return ( x - fc.DomainProjectorM1 ).LnA( looper ); ;
        }
    }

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
            return x.PowDnD1A( fc.DomainProjectorS2 ).PhiAlways( fc.DomainProjectorS1 ) + fc.DomainProjectorM1;
        }
    }

    public class PhiOutside : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "(x ^ s2).PhiOutside( s1 ) + m1; PhiOutside = |x| <= s1 ? (x) : (s1 ^ 2 / x)"; }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // PhiOutside uses S1 both as the cutoff and in S1 squared over x; a zero S1 would
            // collapse every point outside the cutoff to zero.
            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "PhiOutside: DomainProjectorS1 == 0" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            return x.PowDnD1A( fc.DomainProjectorS2 ).PhiOutside( fc.DomainProjectorS1 ) + fc.DomainProjectorM1;
        }
    }

    public class RadiusAsymptotic : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.Radius = rp / (s2 + rp); rp = x.r ^ s1"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // rp / (s2 + rp) approaches 1 as the radius grows, e.g. r = 2, s1 = 2, s2 = 4 gives rp
            // = 4 and a radius of 0.5. Nothing rejects S2 = 0 or a negative S2, so a zero radius
            // can then divide zero by zero.
            double rp = MathLib.PowA( x.ra, fc.DomainProjectorS1 );

            x.RadiusA = rp / ( fc.DomainProjectorS2 + rp );

            return x;
        }
    }

    public class RadiusCos : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = (x.r * s1 + s2).Cos"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // The radius becomes a cosine, so it can turn negative; later steps must accept a
            // negative radius.
            x.RadiusA = MathLib.Cos( x.RadiusA * fc.DomainProjectorS1 + fc.DomainProjectorS2 );

            return x;
        }
    }

    public class RadiusFractionalPart : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = (x.r * s1 + s2).FractionalPart( mirror )"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // The same mirror flag as the color reducers is used here, so toggling it changes both
            // the domain and the coloring.
            x.RadiusA = MathLib.FractionalPart( x.RadiusA * fc.DomainProjectorS1 + fc.DomainProjectorS2, fc.MirrorWhenReducedColorFrequencyAndOffset );

            return x;
        }
    }

    public class RadiusLoopLnAbs : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = x.r.LoopLnA( s1 )"; }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // The radius is fed through LoopLnA S1 times, so S1 must be a positive integer before
            // the cast below.
            if( fc.DomainProjectorS1 <= 0 || !MathLib.IsInteger( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "RadiusLoopLnAbs: DomainProjectorS1 <= 0 || !IsInteger( DomainProjectorS1 )" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            int looper = ( int )fc.DomainProjectorS1;

            x.RadiusA = MathLib.LoopLnA( x.RadiusA, looper );

            return x;
        }
    }

    public class RadiusSin : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description { get => "x.r = (x.r * s1 + s2).Sin"; }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            x.RadiusA = MathLib.Sin( x.RadiusA * fc.DomainProjectorS1 + fc.DomainProjectorS2 );

            return x;
        }
    }

    public class StratumPeriod : DomainProjector< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "Stratum: (sx % s1, sy % s2)";
        }

        public override void Validate( IFc fc )
        {
            base.Validate( fc );

            // Both periods are divisors in Rest, so neither may be zero.
            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS1 ) )
                throw new ArgumentException( "StratumPeriod: DomainProjectorS1 == 0" );

            if( MathLib.IsZeroWithinEps( fc.DomainProjectorS2 ) )
                throw new ArgumentException( "StratumPeriod: DomainProjectorS2 == 0" );
        }

        public override Mdn Project( IFx fx, IFc fc, IPxCtx px, Mdn x )
        {
            // These settings hold zero-based indices, unlike the one-based axis numbers used by
            // Illumination.
            int axisWidth = fc.AxisIndexForStratumWidth;
            int axisHeight = fc.AxisIndexForStratumHeight;

            double sx2 = MathLib.Rest( x[ axisWidth ], fc.DomainProjectorS1 );
            double sy2 = MathLib.Rest( x[ axisHeight ], fc.DomainProjectorS2 );

            // Both axes are written in one call after both remainders are computed, so the second
            // remainder still reads the unchanged coordinate.
            x.SetOnAxes( axisWidth, sx2, axisHeight, sy2 );

            return x;
        }
    }
}
