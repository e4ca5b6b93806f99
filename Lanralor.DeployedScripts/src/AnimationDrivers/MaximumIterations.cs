/*
 * Animates the iteration limit by writing the base class's integer progress for the current
 * segment frame into each frame's MaximumIterations.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class MaximumIterations : TranslateInteger
    {
        public override void AffectFluonConfigurationOfFrame(IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx)
        {
            fcFrame.MaximumIterations = GetIntegerProgress(atc, afx.SegmentFrameCount, afx.SegmentFrameIndex);
        }
    }
}
