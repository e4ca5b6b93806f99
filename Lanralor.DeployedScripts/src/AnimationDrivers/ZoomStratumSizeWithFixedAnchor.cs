/*
 * Zoom driver that runs the base stratum zoom with ZoomWithFixedAnchor set to true.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class ZoomStratumSizeWithFixedAnchor
        : Dependz.AnimationDrivers.ZoomStratumSizeAndOrigin
    {
        protected override bool ZoomWithFixedAnchor => true;
    }
}
