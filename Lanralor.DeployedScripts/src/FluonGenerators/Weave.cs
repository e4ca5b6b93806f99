/*
 * Three-component generator step that applies sine and cosine to squares and pairwise products of
 * y's components, each offset by m1. x plays no part in the step.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Weave : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            double y0 = MathLib.Sin( m1[ 0 ] + MathLib.Sqr( y[ 0 ] ) - MathLib.Sqr( y[ 1 ] ) );
            double y1 = MathLib.Cos( m1[ 1 ] + 2 * y[ 0 ] * y[ 1 ] );
            // Component 2 pairs y[1] with y[2], while component 1 pairs y[0] with y[1]. Components
            // past index 2 are dropped.
            double y2 = MathLib.Sin( m1[ 2 ] + 2 * y[ 1 ] * y[ 2 ] );

            return new Mdn( new[] { y0, y1, y2 } );
        }
    }
}
