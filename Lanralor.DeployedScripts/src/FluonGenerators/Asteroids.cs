/*
 * Produces a three-component Mdn from y, x and the offsets in fc.FluonGeneratorM1, each offset
 * feeding the component with the same index; fx, px and carryState are not read.
 */
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.FluonGenerators;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Asteroids : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState)
        {
            Mdn m1 = fc.FluonGeneratorM1;
            double a = MathLib.Sin(m1[0] + MathLib.Sqr(y[0]) - MathLib.Sqr(y[1])) + x[0];
            double b = m1[1] + y[0] * y[1] + x[1];
            // The third component only adds, so y[2]=1, x[2]=2 and m1[2]=0.5 give 3.5.
            double c = m1[2] + y[2] + x[2];

            return new Mdn(new[] { a, b, c });
        }
    }
}
