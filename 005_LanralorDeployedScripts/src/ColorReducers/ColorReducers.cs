using System;
using Got.Libraries;
using System.Collections.Concurrent;
using System.Numerics;

using IPxCtx = Lanralor.Dependz.IPixelContext;
using IFx = Lanralor.Dependz.IFluonContext;
using IFc = Lanralor.Dependz.IFluonConfiguration;
using ICrp = Lanralor.Dependz.IColorReducerConfiguration;

using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.ColorReducers;

namespace Lanralor.DeployedScripts.ColorReducers
{
    public class AtanAbsAsymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "|rs.Atan * 2 / pi|"; }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            // Dividing by pi/2 maps atan onto (-1, 1), and the absolute value gives [0, 1); e.g. x
            // = 1 gives 0.5.
            return MathLib.Abs( MathLib.Atan( x ) / ( Math.PI / 2 ) );
        }
    }

    public class CosAbsRepeater : RepeatedColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "(2 * pi * rs * s1 + s2).Cos.Abs"; }

        protected override double ApplyUnitaryRepeater( IFx fx, IFc fc, ICrp crp, double x )
        {
            // S1 sets how many repeats fit in one unit of input, and the absolute cosine keeps the
            // output in [0, 1].
            return MathLib.Abs( MathLib.Cos( 2 * Math.PI * x * crp.S1 + crp.S2 ) );
        }
    }

    public class CutoffByStratumRadiusPowAbs : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius <= s1 ? rs : s2; radius = (sx ^ 2 + sy ^ 2).Sqrt; s2 = [0...1]";
        }

        /// <summary>
        /// This reducer returns x unchanged inside the radius, so inputs above 1 would leave the
        /// 0–1 range.
        /// </summary>
        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S2 is returned as the color itself outside the radius, so it must already lie in [0,
            // 1].
            if( crp.S2 < 0 || crp.S2 > 1 )
                throw new ArgumentException( crp.Name + ": crp.S2 < 0 || crp.S2 > 1" );
        }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            // The radius is measured from the stratum origin in stratum coordinates, not from the
            // projected domain value.
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );

            if( radius <= crp.S1 )
                return x;

            return crp.S2;
        }
    }

    public class FractionalPartRepeater : RepeatedColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "(rs * s1 + s2).FractionalPart( mirror )"; }

        protected override double ApplyUnitaryRepeater( IFx fx, IFc fc, ICrp crp, double x )
        {
            return MathLib.FractionalPart( x * crp.S1 + crp.S2, fc.MirrorWhenReducedColorFrequencyAndOffset );
        }
    }

    public class InnerFadeByStratumRadiusPowAbs : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius >= s1 ? 0 : (rs * (1 - (radius / s1) ^ s2)); radius = (sx ^ 2 + sy ^ 2).Sqrt";
        }

        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            // Nothing checks S1 here; a zero or negative S1 makes every radius reach the cutoff,
            // so every pixel returns 0.
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );

            if( radius >= crp.S1 )
                return 0;

            // The fade goes from x at the centre to 0 at radius S1; e.g. radius 0.5, S1 1, S2 2
            // gives x times 0.75.
            return x * ( 1.0 - MathLib.PowA( radius / crp.S1, crp.S2 ) );
        }
    }

    public class InnerFadeByStratumRadiusPowAbsPhiOutside : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius >= s1 ? 0 : (rs.PhiOutside( 1 ) * (1 - (radius / s1) ^ s2)); radius = (sx ^ 2 + sy ^ 2).Sqrt";
        }

        /// <summary>
        /// PhiOutside(1) folds values above 1 back as 1/x, so supraunitary inputs stay within range
        /// here.
        /// </summary>
        public override bool SupportsSupraunitaryInputValues { get => true; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S1 is the fade radius and a divisor, so it must be positive.
            if( crp.S1 <= 0 )
                throw new ArgumentException( crp.Name + ": crp.S1 <= 0" );
        }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );

            if( radius >= crp.S1 )
                return 0;

            return x.PhiOutside( 1 ) * ( 1.0 - MathLib.PowA( radius / crp.S1, crp.S2 ) );
        }
    }

    public class Linear : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs"; }

        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            return x;
        }
    }

    public class LnAbsXPlusSAsymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "x / (s2 + x); x = |(s1 + |rs|).LnA|"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // With S2 at least 1, x / (S2 + x) stays below 1 and grows smoothly; e.g. x = 1, S2 =
            // 1 gives 0.5.
            if( crp.S2 < 1 )
                throw new ArgumentException( crp.Name + ": crp.S2 < 1" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            // The logarithm's argument is S1 + |x|, so a positive S1 keeps it away from the
            // logarithm's singularity at zero.
            x = MathLib.Abs( MathLib.LnA( crp.S1 + MathLib.Abs( x ) ) );

            return x / ( crp.S2 + x );
        }
    }

    public class LoopLnAbsXPlus1Asymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "x / (s2 + x); x = |rs.LoopLnAbsXPlus1( s1 )|; LoopLnAbsXPlus1 = ((1 + |x|).Ln).Loop( s1 )";
        }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S1 becomes the loop count for LoopLnAbsXPlus1, so it must be a positive whole
            // number.
            if( crp.S1 <= 0 || !MathLib.IsInteger( crp.S1 ) )
                throw new ArgumentException( crp.Name + ": crp.S1 <= 0 || !IsInteger( crp.S1 )" );

            // S2 is the midpoint of x / (S2 + x), where the output reaches 0.5. Values below 1 are
            // rejected.
            if( crp.S2 < 1 )
                throw (new ArgumentException( crp.Name + ": crp.S2 < 1" )); 
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            int looper = ( int )crp.S1;

            x = MathLib.Abs( MathLib.LoopLnAbsXPlus1( x, looper ) );
            return x / ( crp.S2 + x );
        }
    }

    public class OuterFadeByStratumRadiusPowAbs : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description
        {
            get => "radius <= s1 ? rs : (rs / (1 + radius - s1) ^ s2)); radius = (sx ^ 2 + sy ^ 2).Sqrt; s1 > 0";
        }

        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // S1 is the radius where the fade begins. At radius S1 the divisor is 1, so the fade
            // starts without a jump.
            if( crp.S1 <= 0 )
                throw new ArgumentException( crp.Name + ": crp.S1 <= 0" );
        }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            double radius = MathLib.SqrtA( MathLib.Sqr( px.StratumX ) + MathLib.Sqr( px.StratumY ) );
            
            if( radius <= crp.S1 )
                return x;

            // The divisor is at least 1 beyond S1, so with S2 >= 0 the result never exceeds x.
            return x / MathLib.PowA( 1.0 + radius - crp.S1, crp.S2 );
        }
    }

    public class PhiAlways : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs.PhiAlways( s1 ); PhiAlways = rs >= 0 ? (s1 ^ 2 / (rs + |s1|)) : (s1 ^ 2 / (rs - |s1|))"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            if( MathLib.IsZeroWithinEps( crp.S1 ) )
                throw new ArgumentException( crp.Name + ": crp.S1 == 0" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            return x.PhiAlways( crp.S1 );
        }
    }

    public class PhiOutside : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs.PhiOutside( s1 ); PhiOutside = |x| <= s1 ? (x) : (s1 ^ 2 / x)"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            if( MathLib.IsZeroWithinEps( crp.S1 ) )
                throw new ArgumentException( crp.Name + ": crp.S1 == 0" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            return x.PhiOutside( crp.S1 );
        }
    }

    public class PowAbsAsymptotic : AsymptoticColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "x / (s2 + x); x = rs ^ s1"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // A positive S2 keeps the denominator above zero for non-negative x and gives the
            // output its midpoint, where x = S2 maps to 0.5.
            if( crp.S2 <= 0 )
                throw new ArgumentException( crp.Name + ": crp.S2 <= 0" );
        }

        protected override double ReduceAsymptoticallyToUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            x = MathLib.PowA( x, crp.S1 );
            return x / ( crp.S2 + x );
        }
    }

    public class PowAbsOnUnitary : NonLinearOnUnitaryColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs ^ s1"; }

        protected override double ApplyNonLinearUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            // The input is already in [0, 1], so any positive S1 keeps the result in [0, 1]; S1 <
            // 1 brightens and S1 > 1 darkens.
            return MathLib.PowA( x, crp.S1 );
        }
    }

    public class ScaleUnitaryDoubleCurve : NonLinearOnUnitaryColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs.ScaleUnitaryDoubleCurve( s1, s2 )"; }

        public override void Validate( IFc fc, ICrp crp )
        {
            base.Validate( fc, crp );

            // Both curve parameters must lie strictly between -1 and 1; the endpoints are
            // rejected.
            if( crp.S1 <= -1 || crp.S1 >= 1 )
                throw new ArgumentException( crp.Name + ": crp.S1 <= -1 || crp.S1 >= 1" );

            if( crp.S2 <= -1 || crp.S2 >= 1 )
                throw new ArgumentException( crp.Name + ": crp.S2 <= -1 || crp.S2 >= 1" );
        }

        protected override double ApplyNonLinearUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            return MathLib.ScaleUnitaryDoubleCurve( x, crp.S1, crp.S2 );
        }
    }
}
