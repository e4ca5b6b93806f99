/*
 * Three-component generator that builds each new component by hand from y and the configured M1: a
 * sine of a squared difference, an LnA of an absolute product, and a sine involving SqrtA. x is
 * not used in the step.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class MagneticField : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            // Only indices 0 to 2 of y and m1 are read, so both need at least three components.
            // The result always has exactly three components, and any further components of y are
            // dropped.
            double y0 = MathLib.Sin( m1[ 0 ] + MathLib.Sqr( y[ 0 ] ) - MathLib.Sqr( y[ 1 ] ) );
            double y1 = MathLib.LnA( m1[ 1 ] + MathLib.Abs( 2 * y[ 0 ] * y[ 1 ] ) );
            double y2 = MathLib.Sin( m1[ 2 ] + 2 * y[ 2 ] + MathLib.SqrtA( MathLib.Sqr( y[ 0 ] ) - MathLib.Sqr( y[ 1 ] ) ) );

            return new Mdn( new[] { y0, y1, y2 } );
        }
    }
}
