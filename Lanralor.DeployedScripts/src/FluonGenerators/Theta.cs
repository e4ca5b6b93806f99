/*
 * Three-component generator step in which components 0 and 1 come from the sine and cosine of y's
 * first two components plus m1. Component 2 is the sum of y[2], m1[2] and x[2].
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Theta : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            double y0 = MathLib.Sin( y[ 0 ] - MathLib.Sqr( y[ 1 ] ) ) + m1[ 0 ];
            double y1 = MathLib.Cos( y[ 0 ] + y[ 1 ] ) + m1[ 1 ];
            // Only component 2 uses x, so x[0] and x[1] have no effect on the step.
            double y2 = m1[ 2 ] + y[ 2 ] + x[ 2 ];

            return new Mdn( new[] { y0, y1, y2 } );
        }
    }
}
