/*
 * Fixes the inherited M2 translation to coordinate index 2; everything else comes from the base.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateFluonGeneratorM2AlongAxisZ : TranslateFluonGeneratorM2AlongAxis
    {
        protected override int AxisIndex => 2;
    }
}
