/*
 * Animates the escape threshold: each frame gets a value eased between the thread's beginning and
 * end targets, and stratum points pass through untouched.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class EscapeThreshold : AnimationDriver<DummyScriptConfiguration>
    {
        public override void AffectFluonConfigurationOfFrame(IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx)
        {
            // Progress comes from the frame's index within its segment, interpolated from
            // TargetValueBeginning to TargetValueEnd with the configured boundary acceleration.
            double t = AnimationLib.GetProgress(afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration);
            fcFrame.EscapeThreshold = t;
        }

        public override Mdn AffectStratumPoint(IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x)
        {
            return x;
        }
    }
}
