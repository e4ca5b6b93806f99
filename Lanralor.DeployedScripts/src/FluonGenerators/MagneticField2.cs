/*
 * Returns a three-component Mdn from y and the offsets in fc.FluonGeneratorM1 alone; x, fx, px and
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
    public class MagneticField2 : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState)
        {
            Mdn m1 = fc.FluonGeneratorM1;
            double a = MathLib.Sin(m1[0] + MathLib.Sqr(y[0]) - MathLib.Sqr(y[1]));
            // Abs is applied to the product before m1[1] is added, so with m1[1]=0, y[0]=1 and
            // y[1]=-2 LnA receives 4.
            double b = MathLib.LnA(m1[1] + MathLib.Abs(2 * y[0] * y[1]));
            double c = MathLib.Sin(m1[2] + 2 * y[2] + MathLib.SqrtA(MathLib.Sqr(y[0]) + MathLib.Sqr(y[1])));

            return new Mdn(new[] { a, b, c });
        }
    }
}
