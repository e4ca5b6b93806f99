/*
 * Returns a three-component Mdn computed from y and the offsets in fc.FluonGeneratorM1 alone; x,
 * fx, px and carryState are not read, so nothing else changes the result.
 */
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.FluonGenerators;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Lava : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState)
        {
            Mdn m1 = fc.FluonGeneratorM1;
            // Only this component wraps its argument in Abs before LnA; the second passes m1[1] +
            // 2*y[0]*y[1] unchanged, which is -2 for y[0]=1, y[1]=-1 and m1[1]=0.
            double a = MathLib.LnA(m1[0] + MathLib.Abs(MathLib.Sqr(y[0]) - MathLib.Sqr(y[1])));
            double b = MathLib.LnA(m1[1] + 2 * y[0] * y[1]);
            double c = MathLib.Cos(m1[2] + 2 * y[2] * MathLib.SqrtA(MathLib.Sqr(y[0]) + MathLib.Sqr(y[1])));

            return new Mdn(new[] { a, b, c });
        }
    }
}
