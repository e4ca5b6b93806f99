/*
 * Generator step that wraps y in MpfPlay and returns its WrongSqr result, using neither x nor any
 * configuration value.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class WrongSqr : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            // The MpfPlay result is returned where the method's Mdn return type is expected.
            return new MpfPlay( y ).WrongSqr();
        }
    }
}
