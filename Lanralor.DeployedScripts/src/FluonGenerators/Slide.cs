/*
 * Three-component generator step that, like Mandala, feeds sums and products of y's components,
 * each offset by m1, through Atan, here on every component. x is then added component by
 * component.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Slide : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            // At least three components are needed in each of y, m1 and x. The result always has
            // exactly three.
            double y0 = MathLib.Atan( m1[ 0 ] + y[ 0 ] - y[ 1 ] + y[ 2 ] ) + x[ 0 ];
            double y1 = MathLib.Atan( m1[ 1 ] + 2 * y.CartesiansProduct() ) + x[ 1 ];
            double y2 = MathLib.Atan( m1[ 2 ] + y.CartesiansSum() ) + x[ 2 ];

            return new Mdn( new[] { y0, y1, y2 } );
        }
    }
}
