/*
 * Perturbator that adds component u[0] of the codomain point's PolarForm, scaled by
 * MdnPerturbatorS1, to the accumulated determinant and ignores its other inputs. For example u[0]
 * 0.5 with S1 2 adds 1.
 */
namespace Lanralor.DeployedScripts.DeployedScripts.MdnPerturbators
{
    public class AddAngle0
        : Dependz.MdnPerturbator<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public override
        string
        Description { get; } = "a + y.u[ 0 ] * s1";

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
        => a.Add( y.PolarForm.u[ 0 ] * fc.MdnPerturbatorS1 );
    }
}
