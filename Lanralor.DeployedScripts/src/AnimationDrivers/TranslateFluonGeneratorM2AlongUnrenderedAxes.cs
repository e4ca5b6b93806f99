/*
 * Shifts generator M2 along the unrendered axes by one shared progress value per frame, skipping
 * the axes chosen for stratum width and height and returning stratum points as given.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateFluonGeneratorM2AlongUnrenderedAxes : AnimationDriver<DummyScriptConfiguration>
    {
        public override void AffectFluonConfigurationOfFrame(IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx)
        {
            // Computed per frame from the segment's frame index and count plus the thread's target
            // values and boundary acceleration settings.
            double t = AnimationLib.GetProgress(afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration);
            // Sets every unrendered axis of the frame configuration to the same progress value.
            fcFrame.FluonGeneratorM2.SetOnAllAxesExcept(t, fcFrame.AxisIndexForStratumWidth, fcFrame.AxisIndexForStratumHeight);
        }

        public override Mdn AffectStratumPoint(IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x)
        {
            // Points are returned unchanged; only the configuration carries this animation.
            return x;
        }
    }
}
