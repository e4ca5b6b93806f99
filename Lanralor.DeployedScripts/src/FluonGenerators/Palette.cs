/*
 * Non-iterated generator that returns its input x directly as the codomain, coloured by a
 * ColorDeterminant built from x's first component.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class Palette : FluonGenerator<DummyScriptConfiguration>
    {
        public override IGeneratedCodomainContext Compute( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            // No iteration runs here, and x is passed in all three Mdn argument positions.
            return new GeneratedCodomainContextForMdn( x, new ColorDeterminant( x[ 0 ] ), 0, true, x, x, 0, 0 );
        }
    }
}
