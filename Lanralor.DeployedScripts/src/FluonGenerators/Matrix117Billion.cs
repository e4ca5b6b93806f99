/*
 * Returns a three-component Mdn from y and x, with each m1 offset added last to the component of
 * the same index instead of inside a function; fx, px and carryState are not read.
 */
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.FluonGenerators;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Matrix117Billion : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState)
        {
            Mdn m1 = fc.FluonGeneratorM1;
            double a = MathLib.Sin(MathLib.Sqr(y[0]) - MathLib.Sqr(y[1])) - y[0] + x[0] + m1[0];
            double b = 2 * y[0] * y[1] + y[1] + x[1] + m1[1];
            // Unlike the other two components, the third reads y only through y.CartesiansSum()
            // and not through a single index.
            double c = y.CartesiansSum() + x[2] + m1[2];

            return new Mdn(new[] { a, b, c });
        }
    }
}
