/*
 * Moves generator M1 in the frame configuration by writing one progress value onto both rendered
 * axes, the ones chosen for stratum width and height. Stratum points are returned as given, so the
 * effect comes only through the configuration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateFluonGeneratorM1AlongRenderedAxes : AnimationDriver<DummyScriptConfiguration>
    {
        public override void AffectFluonConfigurationOfFrame(IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx)
        {
            // The value follows the frame's index within the segment's frame count, shaped by the
            // thread's target values and boundary acceleration.
            double t = AnimationLib.GetProgress(afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration);
            // Sets the same progress value on both rendered axes, moving along the diagonal of the
            // image plane.
            fcFrame.FluonGeneratorM1.SetOnAxes(fcFrame.AxisIndexForStratumWidth, t, fcFrame.AxisIndexForStratumHeight, t);
        }

        public override Mdn AffectStratumPoint(IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x)
        {
            return x;
        }
    }
}
