/*
 * Animation driver that copies each frame's progress value from the TranslateScalar base into
 * MdnReducerS2 on the frame configuration, adding no validation of its own.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateMdnReducerS2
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
            fcFrame.MdnReducerS2 = progress;
        }
    }
}
