/*
 * Mandelbrot-style generator that starts from M1. Its step multiplies y by itself through
 * MdnPlay.MulDecomposed1 and adds x, and it reads no exponent or other configuration during the
 * step.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Mandelbrot_MulDecomposed : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            return fc.FluonGeneratorM1;
        }

        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            // y is both the wrapped left operand and the argument, so the product is y with
            // itself, and x is added afterwards.
            return new MdnPlay( y ).MulDecomposed1( y ) + x;
        }
    }
}
