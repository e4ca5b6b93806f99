/*
 * Fixes the inherited M1 translation to coordinate index 0; everything else comes from the base.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateFluonGeneratorM1AlongAxisX : TranslateFluonGeneratorM1AlongAxis
    {
        protected override int AxisIndex => 0;
    }
}
