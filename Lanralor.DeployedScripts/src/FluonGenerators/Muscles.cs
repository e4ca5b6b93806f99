/*
 * Generator whose codomain starts at the configured M1 and whose step is sin(y) + x. The pixel's
 * value enters only as the offset added on each iteration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Muscles : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "y.Sin + x; y0 = x";


        /// <summary>
        /// Every pixel starts from this same M1 value, so pixels differ only through the x term in
        /// the step.
        /// </summary>
        protected override Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            return fc.FluonGeneratorM1;
        }

        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            return y.Sin() + x;
        }
    }
}
