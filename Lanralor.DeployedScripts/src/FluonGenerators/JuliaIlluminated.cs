// #abs IlluminatedIteratedFluonGenerator
using Lanralor.Dependz;
using Lanralor.Dependz.Contexts;
using Lanralor.DeployedScripts.DeployedScripts.Abstracts.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    /// <summary>
    /// Builds on IlluminatedIteratedFluonGenerator and supplies only the step, y^s1 + m1, raised to
    /// s2 unless s2 is exactly 1.
    /// </summary>
    public class JuliaIlluminated : IlluminatedIteratedFluonGenerator
    {
        public override string Description => "Illuminated: (y ^ s1 + m1) ^ s2; y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            double s1 = fc.FluonGeneratorS1;
            double s2 = fc.FluonGeneratorS2;

            Mdn m1 = fc.FluonGeneratorM1;

            // When s2 equals 1 the outer power is skipped and the step returns y^s1 + m1 directly.
            if ( s2 == 1 )
            {
                // For s1 = 2 on 3-dimensional values, the single OptimizedSqrAdd3D call replaces
                // the separate power and addition.
                if ( s1 == 2 && y.Dimensions == 3 )
                {
                    return y.OptimizedSqrAdd3D( m1 );
                }

                return y.OptimizedPowDnD1A( s1 ) + m1;
            }


            // This is the general path, with the outer power s2 applied to the whole sum.
            return ( y.OptimizedPowDnD1A( s1 ) + m1 ).OptimizedPowDnD1A( s2 );
        }
    }
}
