/*
 * One iteration step: rr is built from y on axes 0 and 1, and y times rr plus M1 is returned.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Julia3DXYPlaneRotationRadiusOriginal : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            Mdn rr = y.FromValuesOnAxes( new[] { 0, 1 } );
            // Forcing rr's radius to 1 is the only step that sets this generator apart from the
            // Mixed one, which keeps rr's own radius.
            rr.RadiusA = 1;


            return y.OptimizedMul( rr ) + m1;
        }
    }
}
