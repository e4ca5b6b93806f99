/*
 * Returns a three-component Mdn that crosses the input components over: x[2] enters the first
 * output, x[0] the second and x[1] the third, the last two scaled by m1[1] and m1[2]; fx, px and
 * carryState are not read.
 */
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.FluonGenerators;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class BrokenFlower : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState)
        {
            Mdn m1 = fc.FluonGeneratorM1;
            // Both PhiAlways calls share fc.ScalarReducerS1 and the same false flag, and m1[0] is
            // added after the call instead of being passed into it.
            double a = MathLib.PhiAlways(MathLib.Sqr(y[0]) - MathLib.Sqr(y[1]) + x[2], fc.ScalarReducerS1, false) + m1[0];
            double b = MathLib.PhiAlways(2 * y[0] * y[1], fc.ScalarReducerS1, false) + x[0] * m1[1];
            double c = 2 * y[2] + MathLib.SqrtA(MathLib.Sqr(y[0]) + MathLib.Sqr(y[1])) + x[1] * m1[2];

            return new Mdn(new[] { a, b, c });
        }
    }
}
