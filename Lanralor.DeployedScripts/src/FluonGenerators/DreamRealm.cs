/*
 * Iterated generator whose step adds the configured M1 to the current codomain value y and
 * multiplies the sum by the domain value x, so x scales every iteration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class DreamRealm : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "x * (y + m1); y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            // The sum is formed before the product, so m1 shifts y and is itself scaled by x. The
            // operands are kept in the order (y + m1) * x.
            return ( y + m1 ) * x;
        }
    }
}
