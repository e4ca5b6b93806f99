/*
 * Animation driver that copies each frame's progress value from the TranslateScalar base into
 * ReducedMdnInnerOffset on the frame configuration, adding no validation of its own.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateReducedMdnInnerOffset
        : Dependz.AnimationDrivers.TranslateScalar<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        protected override void
        SetScalar(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fcFrame,
            Dependz.IAnimationThreadConfiguration atc,
            double progress
        )
        {
            fcFrame.ReducedMdnInnerOffset = progress;
        }
    }
}
