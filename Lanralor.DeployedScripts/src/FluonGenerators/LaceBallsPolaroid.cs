/*
 * Same step as LaceBalls, exp(sin(y) + x), followed by a Polaroid call on the result. Each
 * iteration's output therefore passes through Polaroid before it is fed back as y.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class LaceBallsPolaroid : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "(y.Sin + x).Exp.Polaroid; y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            return ( y.Sin() + x ).Exp().Polaroid();
        }
    }
}
