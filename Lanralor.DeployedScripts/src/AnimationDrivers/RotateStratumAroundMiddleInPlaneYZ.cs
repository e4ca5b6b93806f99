/*
 * Restricts the inherited rotation of the stratum around its middle to the plane of coordinate
 * indices 1 and 2.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class RotateStratumAroundMiddleInPlaneYZ : RotateStratumAroundMiddleInPlane
    {
        protected override int Axis1 => 1;
        protected override int Axis2 => 2;
    }
}
