/*
 * Origin translation driver bound to axis index 1, the second axis.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateOriginAlongAxisY
        : Dependz.AnimationDrivers.TranslateOriginAlongAxis
    {
        protected override int AxisIndex => 1;
    }
}
