/*
 * Animation driver that moves the domain origin on every axis except the two mapped to stratum
 * width and height. Each frame it computes a single progress value and writes it to all of those
 * axes, while stratum points pass through unchanged.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateOriginAlongUnrenderedAxes
        : Dependz.AnimationDriver<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public override
        void
        AffectFluonConfigurationOfFrame(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fcSegment,
            Dependz.IFluonConfiguration fcFrame,
            Dependz.IAnimationThreadConfiguration atc,
            Dependz.IAnimationFrameContext afx
        )
        {
            // Progress comes from the segment's frame count and current index together with the
            // thread's beginning and end targets and its acceleration settings.
            double progress
                = Dependz.AnimationLib.GetProgress(
                    afx.SegmentFrameCount,
                    afx.SegmentFrameIndex,
                    atc.TargetValueBeginning,
                    atc.TargetValueEnd,
                    atc.BoundariesAccelerationMode,
                    atc.BoundariesAcceleration
                );
            // The write goes to the frame configuration, so the value applies to this frame
            // only; the width and height axes are excluded.
            fcFrame.DomainOrigin.SetOnAllAxesExcept(
                progress,
                fcFrame.AxisIndexForStratumWidth,
                fcFrame.AxisIndexForStratumHeight
            );
        }

        /// <summary>
        /// Returns the point as given, so this driver's whole effect goes through the frame
        /// configuration.
        /// </summary>
        public override
        Got.Libraries.Mdn
        AffectStratumPoint(
            Dependz.IFluonContext fx,
            Dependz.IAnimationThreadConfiguration atc,
            Dependz.IAnimationFrameContext afx,
            Got.Libraries.Mdn x
        )
        => x;
    }
}
