/*
 * Animates ReducedColorOffset across a segment, interpolating between two targets that Validate
 * confines to the closed range 0 to 1; stratum points are left unchanged.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class ReducedColorOffset : AnimationDriver<DummyScriptConfiguration>
    {
        /// <summary>
        /// Runs the base checks first, then rejects either target outside 0..1 with an
        /// ArgumentException; the bounds are inclusive, so exactly 0 or 1 passes.
        /// </summary>
        public override void Validate(IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc)
        {
            base.Validate(fc, asc, atc);

            if (atc.TargetValueBeginning < 0 || atc.TargetValueBeginning > 1)
            {
                throw new ArgumentException("ReducedColorOffset: TargetValueBeginning < 0 || TargetValueBeginning > 1");
            }

            if (atc.TargetValueEnd < 0 || atc.TargetValueEnd > 1)
            {
                throw new ArgumentException("ReducedColorOffset: TargetValueEnd < 0 || TargetValueEnd > 1");
            }
        }

        public override void AffectFluonConfigurationOfFrame(IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx)
        {
            // Progress of this frame within its segment, eased by the boundary acceleration,
            // between the two validated targets.
            double t = AnimationLib.GetProgress(afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration);
            fcFrame.ReducedColorOffset = t;
        }

        /// <summary>
        /// Returns the point as given, since this driver only changes frame configuration.
        /// </summary>
        public override Mdn AffectStratumPoint(IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x)
        {
            return x;
        }
    }
}
