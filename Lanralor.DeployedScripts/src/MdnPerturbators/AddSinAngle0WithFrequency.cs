/*
 * Perturbator that adds a sine of y's PolarForm component u[0], with MdnPerturbatorS1 scaling the
 * argument and MdnPerturbatorS2 the amplitude, so each call adds a value within plus or minus S2.
 * For example u[0] π/2 with S1 1 and S2 3 adds 3.
 */
using Got.Libraries;

namespace Lanralor.DeployedScripts.DeployedScripts.MdnPerturbators
{
    public class AddSinAngle0WithFrequency
        : Dependz.MdnPerturbator<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public override
        string
        Description { get; } = "a + (y.u[ 0 ] * s1).Sin * s2";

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
        => a.Add( ( y.PolarForm.u[ 0 ] * fc.MdnPerturbatorS1 ).Sin() * fc.MdnPerturbatorS2 );
    }
}
