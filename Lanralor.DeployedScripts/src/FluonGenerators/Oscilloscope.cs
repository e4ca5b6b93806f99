/*
 * Three-component generator that starts at M1. Each step combines cos/cosh and sin/sinh of y's
 * first two components with the offsets in M2 and subtracts x component by component.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Oscilloscope : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            return fc.FluonGeneratorM1;
        }

        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m2 = fc.FluonGeneratorM2;

            // Component 0 doubles the whole difference m2 - cos*cosh before subtracting x, while
            // component 1 doubles only the sin*sinh term. Component 2 just shifts y[2] by m2[2]
            // and subtracts x[2].
            double y0 = 2 * ( m2[ 0 ] - MathLib.Cos( y[ 0 ] ) * MathLib.Cosh( y[ 1 ] ) ) - x[ 0 ];
            double y1 = m2[ 1 ] + 2 * MathLib.Sin( y[ 0 ] ) * MathLib.Sinh( y[ 1 ] ) - x[ 1 ];
            double y2 = m2[ 2 ] + y[ 2 ] - x[ 2 ];

            return new Mdn( new[] { y0, y1, y2 } );
        }
    }
}
