/*
 * Animates the high-range color reducer's Frequency by writing the base class's integer progress
 * for the current segment frame into each frame's configuration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class ReducedColorIntegerFrequencyForHighRange : TranslateInteger
    {
        public override void AffectFluonConfigurationOfFrame(IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx)
        {
            fcFrame.HighRangeColorReducer.Frequency = GetIntegerProgress(atc, afx.SegmentFrameCount, afx.SegmentFrameIndex);
        }
    }
}
