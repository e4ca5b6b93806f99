/*
 * Single-domain iterated generator whose step computes (m1 - y^s1)^s2, reading s1, s2 and m1 from
 * the generator configuration on every iteration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Cadence : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "(m1 - y ^ s1) ^ s2; y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            double s1 = fc.FluonGeneratorS1;
            double s2 = fc.FluonGeneratorS2;

            Mdn m1 = fc.FluonGeneratorM1;

            // The inner power is taken first, its difference from m1 is formed, and only then is
            // the outer power applied. For example, s1 = 2 and s2 = 0.5 gives (m1 - y^2)^0.5.
            return ( m1 - y.OptimizedPowDnD1A( s1 ) ).OptimizedPowDnD1A( s2 );
        }
    }
}
