/*
 * Animates MdnReducerS1: the base class computes each frame's scalar progress, and this override
 * stores it in the frame configuration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateMdnReducerS1r : TranslateScalar<DummyScriptConfiguration>
    {
        protected override void SetScalar(IFluonContext fx, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, double progress)
        {
            fcFrame.MdnReducerS1 = progress;
        }
    }
}
