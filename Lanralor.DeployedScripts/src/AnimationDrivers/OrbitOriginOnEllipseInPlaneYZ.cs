/*
 * Binds the inherited elliptical orbit of the origin to the plane of coordinate indices 1 and 2;
 * motion logic is inherited.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class OrbitOriginOnEllipseInPlaneYZ : OrbitOriginOnEllipseInPlane
    {
        protected override int Axis1 => 1;
        protected override int Axis2 => 2;
    }
}
