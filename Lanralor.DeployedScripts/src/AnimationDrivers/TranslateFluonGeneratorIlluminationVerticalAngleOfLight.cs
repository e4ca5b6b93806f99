/*
 * Animates a value in the fluon generator's own script configuration, passing each frame's
 * progress under the VerticalAngleOfLight key.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateFluonGeneratorIlluminationVerticalAngleOfLight : TranslateScalar<DummyScriptConfiguration>
    {
        protected override void SetScalar(IFluonContext fx, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, double progress)
        {
            // nameof makes the key the member's name, so renaming that interface member changes
            // the key sent.
            fx.FluonGenerator.SetScriptConfiguration(nameof(IIlluminationSceneConfigurationWriter.VerticalAngleOfLight), progress);
        }
    }
}
