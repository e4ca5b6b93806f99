/*
 * Zoom driver that runs the base stratum zoom with ZoomWithFixedAnchor set to false.
 */
namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class ZoomStratumSizeWithAnchorTowardCenter
        : Dependz.AnimationDrivers.ZoomStratumSizeAndOrigin
    {
        protected override bool ZoomWithFixedAnchor => false;
    }
}
