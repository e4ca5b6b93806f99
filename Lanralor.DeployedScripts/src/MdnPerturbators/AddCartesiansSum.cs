/*
 * Perturbator that adds y.CartesiansSum() scaled by MdnPerturbatorS1 to the accumulated
 * determinant; a sum of 3 with S1 0.1 adds 0.3. Description here is an expression-bodied property,
 * not an initialized one.
 */
namespace Lanralor.DeployedScripts.DeployedScripts.MdnPerturbators
{
    public class AddCartesiansSum
        : Dependz.MdnPerturbator<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public override
        string
        Description => "a + y.CartesiansSum * s1";

        public override
        Dependz.Color.ColorDeterminant
        Accumulate(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fc,
            Dependz.IPixelContext px,
            Got.Libraries.Mdn x,
            Got.Libraries.Mdn y,
            Got.Libraries.Mdn yp,
            double ev,
            double evp,
            Dependz.Color.ColorDeterminant a,
            int ri
        )
        => a.Add( y.CartesiansSum() * fc.MdnPerturbatorS1 );
    }
}
