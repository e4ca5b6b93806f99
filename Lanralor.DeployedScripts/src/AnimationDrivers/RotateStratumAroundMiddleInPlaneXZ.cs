/*
 * Restricts the inherited rotation of the stratum around its middle to the plane of coordinate
 * indices 0 and 2.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class RotateStratumAroundMiddleInPlaneXZ : RotateStratumAroundMiddleInPlane
    {
        protected override int Axis1 => 0;
        protected override int Axis2 => 2;
    }
}
