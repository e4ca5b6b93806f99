/*
 * Animates FluonGeneratorS1: the base class computes each frame's scalar progress, and this
 * override stores it in the frame configuration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateFluonGeneratorS1 : TranslateScalar<DummyScriptConfiguration>
    {
        protected override void SetScalar(IFluonContext fx, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, double progress)
        {
            fcFrame.FluonGeneratorS1 = progress;
        }
    }
}
