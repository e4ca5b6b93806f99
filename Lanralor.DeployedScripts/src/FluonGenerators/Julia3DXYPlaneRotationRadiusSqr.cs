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
    public class Julia3DXYPlaneRotationRadiusSqr : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            Mdn rr = y.FromValuesOnAxes( new[] { 0, 1 } );
            // rr's radius becomes the radius of the whole of y, not just of the two axes rr was
            // built from.
            rr.RadiusA = y.RadiusA;


            return y.OptimizedMul( rr ) + m1;
        }
    }
}
