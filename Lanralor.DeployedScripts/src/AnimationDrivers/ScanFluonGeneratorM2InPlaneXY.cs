/*
 * Binds the inherited scan of generator M2 to the plane of coordinate indices 0 and 1; logic is
 * inherited.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class ScanFluonGeneratorM2InPlaneXY : ScanFluonGeneratorM2InPlane
    {
        protected override int Axis1 => 0;
        protected override int Axis2 => 1;
    }
}
