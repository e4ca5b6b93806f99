/*
 * Iterated generator whose step raises y to s1, adds the squared radius of x on axis 0, adds m1,
 * and then raises the whole sum to s2.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Her : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, double>
    {
        public override string Description => "((y ^ s1).AddOnAxis( 0, x.r ^ 2 ) + m1) ^ s2; y0 = x";


        /// <summary>
        /// The squared radius of x is computed once per pixel and stored as the carry state, so
        /// every iteration reuses it instead of recomputing x.RadiusSqr.
        /// </summary>
        protected override double InitializePixelCarryState( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x ) => x.RadiusSqr;


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref double carryState )
        {
            double s1 = fc.FluonGeneratorS1;
            double s2 = fc.FluonGeneratorS2;
            Mdn m1 = fc.FluonGeneratorM1;

            // carryState is read but never written here, so it keeps its initial RadiusSqr value
            // through all iterations of the pixel.
            return ( y.OptimizedPowDnD1A( s1 ).AddOnAxis( 0, carryState ) + m1 ).OptimizedPowDnD1A( s2 );
        }
    }
}
