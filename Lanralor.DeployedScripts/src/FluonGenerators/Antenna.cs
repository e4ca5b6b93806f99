/*
 * Builds a new three-component Mdn from the current value y, the input x and the offsets in
 * fc.FluonGeneratorM1; fx, px and carryState are not read.
 */
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.FluonGenerators;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using static Got.Libraries.MathLib;

namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Antenna : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState)
        {
            Mdn m1 = fc.FluonGeneratorM1;
            // y[0] is subtracted after x[0] is added, so with the Cos term at 0.5, y[0]=2 and
            // x[0]=1 this component comes to -0.5.
            double a = MathLib.Cos(m1[0] + MathLib.Sqr(y[0]) - MathLib.Sqr(y[1])) - y[0] + x[0];
            double b = 2 * MathLib.LnA(m1[1] + y[0] * y[1]) + y[1] + x[1];
            double c = m1[2] + y[2] + x[2];

            return new Mdn(new[] { a, b, c });
        }
    }
}
