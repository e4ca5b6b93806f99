/*
 * Perturbator that adds the distance between the domain point x and the codomain point y, scaled
 * by MdnPerturbatorS1, to the accumulated determinant. A distance of 4 with S1 0.25 adds 1.
 */
namespace Lanralor.DeployedScripts.DeployedScripts.MdnPerturbators
{
    public class AddDomainCodomainDistance
        : Dependz.MdnPerturbator<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public override
        string
        Description { get; } = "a + x.Distance( y ) * s1";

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
        => a.Add( x.Distance( y ) * fc.MdnPerturbatorS1 );
    }
}
