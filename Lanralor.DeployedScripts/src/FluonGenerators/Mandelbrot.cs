/*
 * Mandelbrot-style generator in which the codomain starts at the configured M1 rather than at x.
 * Each step computes (y^s1 + x)^s2, so the pixel's x acts as the added constant.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Mandelbrot : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "(y ^ s1 + m1) ^ s2; y0 = m1";


        /// <summary>
        /// Every pixel starts from the same M1, and the pixel's own value enters only through the
        /// additions in the step.
        /// </summary>
        protected override Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            return fc.FluonGeneratorM1;
        }


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            double s1 = fc.FluonGeneratorS1;
            double s2 = fc.FluonGeneratorS2;

            // With s2 = 1 the outer power is skipped. If s1 is also 2 and y has three dimensions,
            // the single OptimizedSqrAdd3D call with x replaces the power and the addition.
            if ( s2 == 1 )
            {
                if ( s1 == 2 && y.Dimensions == 3 )
                {
                    return y.OptimizedSqrAdd3D( x );
                }

                return y.OptimizedPowDnD1A( s1 ) + x;
            }


            return ( y.OptimizedPowDnD1A( s1 ) + x ).OptimizedPowDnD1A( s2 );
        }
    }
}
