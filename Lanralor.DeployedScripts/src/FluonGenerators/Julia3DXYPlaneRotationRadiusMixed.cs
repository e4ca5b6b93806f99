/*
 * One iteration step: rr is built from y's values on axes 0 and 1 with FromValuesOnAxes, and y
 * times rr plus M1 is returned. Unlike the Original and Sqr generators, rr keeps the radius that
 * FromValuesOnAxes produced.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Julia3DXYPlaneRotationRadiusMixed : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            Mdn rr = y.FromValuesOnAxes( new[] { 0, 1 } );


            return y.OptimizedMul( rr ) + m1;
        }
    }
}
