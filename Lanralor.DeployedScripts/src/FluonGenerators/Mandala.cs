/*
 * Three-component generator step that passes sums and products of y's components, each offset by
 * m1, through LnA and Atan. The matching component of x is then added to each result.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Mandala : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            // Indices 0 to 2 of y, m1 and x are read, so all three need at least three components,
            // and the output always has exactly three.
            double y0 = MathLib.LnA( m1[ 0 ] + y[ 0 ] - y[ 1 ] + y[ 2 ] ) + x[ 0 ];
            double y1 = MathLib.Atan( m1[ 1 ] + 2 * y.CartesiansProduct() ) + x[ 1 ];
            double y2 = MathLib.LnA( m1[ 2 ] + y.CartesiansSum() ) + x[ 2 ];

            return new Mdn( new[] { y0, y1, y2 } );
        }
    }
}
