/*
 * Origin translation driver bound to axis index 0, the first axis.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateOriginAlongAxisX
        : Dependz.AnimationDrivers.TranslateOriginAlongAxis
    {
        protected override int AxisIndex => 0;
    }
}
