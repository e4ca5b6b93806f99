/*
 * Iterated generator whose step takes the sine of the current value, shifts it by the domain value
 * x, and exponentiates the result. It reads no configuration values.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class LaceBalls : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "(y.Sin + x).Exp; y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            return ( y.Sin() + x ).Exp();
        }
    }
}
