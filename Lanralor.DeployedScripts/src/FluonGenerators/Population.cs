/*
 * Generator that starts at M1 and multiplies the current y on each step by (m2 + x)^s1, a factor
 * set by the pixel's x and the configuration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Population : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "y * (m2 + x) ^ s1; y0 = m1";


        protected override Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            return fc.FluonGeneratorM1;
        }

        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            double s1 = fc.FluonGeneratorS1;
            Mdn m2 = fc.FluonGeneratorM2;

            // The factor does not depend on y, so after n steps y is M1 with the same factor
            // applied n times.
            return y * ( m2 + x ).OptimizedPowDnD1A( s1 );
        }
    }
}
