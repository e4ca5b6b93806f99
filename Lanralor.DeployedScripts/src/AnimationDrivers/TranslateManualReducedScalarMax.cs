/*
 * Animation driver whose SetScalar writes each frame's progress value from the TranslateScalar
 * base straight into ManualReducedScalarMax on the frame configuration, with no range check of its
 * own.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateManualReducedScalarMax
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
            fcFrame.ManualReducedScalarMax = progress;
        }
    }
}
