/*
 * Binds the inherited elliptical orbit of the origin to the plane of coordinate indices 0 and 1;
 * motion logic is inherited.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class OrbitOriginOnEllipseInPlaneXY : OrbitOriginOnEllipseInPlane
    {
        protected override int Axis1 => 0;
        protected override int Axis2 => 1;
    }
}
