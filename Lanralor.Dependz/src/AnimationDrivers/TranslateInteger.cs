using System;

using Newtonsoft.Json;

using Got.Libraries;

using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver changes the value of an integer that the user must provide 
    /// the coupon to access (via some instance state-depending mechanism). The user must provide 
    /// the class itself (not only an instance), which must contain a parameterless constructor:
    /// 
    ///     - ??? () : base()
    ///     {
    ///         // nothing to do here
    ///     }
    /// 
    /// This class is intended to be used when animating an integer value such as the number of 
    /// Color Reducers, or the maximum of iterations.
    /// 
    /// The TargetValueBeginning and TargetValueEnd properties must have an integer value, 
    /// and the difference between those two must be a multiple of FrameCount - 1.
    /// 
    /// </summary>
    public abstract class TranslateInteger : AnimationDriver<DummyScriptConfiguration>
        {

        /// <summary>
        /// Rejects configurations whose integer steps would not land exactly on TargetValueEnd at
        /// the last frame.
        /// </summary>
        public override void Validate( IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc )
            {
            base.Validate( fc, asc, atc );

            // Both ends must be positive whole numbers, because GetIntegerProgress casts them to
            // int.
            if ( atc.TargetValueBeginning <= 0 || !MathLib.IsInteger( atc.TargetValueBeginning ) )
                {
                throw new ArgumentException( $"{nameof(TranslateInteger)}: TargetValueBeginning <= 0 || !IsInteger( TargetValueBeginning )" );
                }

            if ( atc.TargetValueEnd <= 0 || !MathLib.IsInteger( atc.TargetValueEnd ) )
                {
                throw new ArgumentException( $"{nameof(TranslateInteger)}: TargetValueEnd <= 0 || !IsInteger( TargetValueEnd )" );
                }

            // At least two frames are needed, otherwise FrameCount - 1 is zero and no step can be
            // checked.
            if ( asc.FrameCount < 2 )
                {
                throw new ArgumentException( $"{nameof(TranslateInteger)}: FrameCount < 2" );
                }

            // Total change across the segment, e.g. 5 frames with step 3 gives 4 * 3 = 12.
            int expectedDifference = ( asc.FrameCount - 1 ) * atc.IntegerProgressStep;

            // The direction is taken from the ends, so IntegerProgressStep is compared as a
            // positive magnitude either way.
            if ( atc.TargetValueEnd >= atc.TargetValueBeginning )
                {
                // E.g. beginning 10, end 22, 5 frames, step 3: 22 - 10 = 12 matches, and frame 4
                // yields exactly 22.
                if ( !MathLib.IsEqualWithinEps( atc.TargetValueEnd - atc.TargetValueBeginning, expectedDifference, MathLib.EqualityPrecision ) )
                    {
                    throw new ArgumentException( $"{nameof(TranslateInteger)}: TargetValueEnd - TargetValueBeginning != (FrameCount - 1) * IteratedIntegerStep" );
                    }
                }
            else
                {
                if ( !MathLib.IsEqualWithinEps( atc.TargetValueBeginning - atc.TargetValueEnd, expectedDifference, MathLib.EqualityPrecision ) )
                    {
                    throw new ArgumentException( $"{nameof(TranslateInteger)}: TargetValueBeginning - TargetValueEnd != (FrameCount - 1) * IteratedIntegerStep" );
                    }
                }
            }

        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;

        /// <summary>
        /// Steps linearly by IntegerProgressStep per frame index with no easing; e.g. beginning 10,
        /// step 3, index 2 gives 16, or 4 when counting down.
        /// </summary>
        public int GetIntegerProgress( IAnimationThreadConfiguration atc, int segmentFrameCount, int segmentFrameIndex )
            => atc.TargetValueEnd >= atc.TargetValueBeginning
            ? (int)atc.TargetValueBeginning + segmentFrameIndex * atc.IntegerProgressStep
            : (int)atc.TargetValueBeginning - segmentFrameIndex * atc.IntegerProgressStep;
        }
    }
