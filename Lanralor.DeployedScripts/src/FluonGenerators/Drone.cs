/*
 * Iterated generator whose step computes exp(y) * x + x. It reads no configuration values.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Drone : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "y.Exp * x + x; y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            // x appears twice, once as the factor of y.Exp() and once as an added offset, so the
            // domain value enters each step in both places.
            return ( y.Exp() ) * x + x;
        }
    }
}
