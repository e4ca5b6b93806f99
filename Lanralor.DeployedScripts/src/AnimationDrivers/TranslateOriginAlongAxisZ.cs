/*
 * Origin translation driver bound to axis index 2, the third axis.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class TranslateOriginAlongAxisZ
        : Dependz.AnimationDrivers.TranslateOriginAlongAxis
    {
        protected override int AxisIndex => 2;
    }
}
