/*
 * Perturbator that adds the sine of u[0] times MdnPerturbatorS1, shifted by MathLib.Pi2 times
 * MdnPerturbatorS2. Unlike AddSinAngle0WithFrequency it has no amplitude factor, so S2 changes
 * only the phase and each call adds a value within [-1, 1].
 */
using Got.Libraries;

namespace Lanralor.DeployedScripts.DeployedScripts.MdnPerturbators
{
    public class AddSinAngle0WithFrequencyAndPhase
        : Dependz.MdnPerturbator<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public override
        string
        Description { get; } = "a + (y.u[ 0 ] * s1 + 2 * pi * s2).Sin";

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
        => a.Add( ( y.PolarForm.u[ 0 ] * fc.MdnPerturbatorS1 + MathLib.Pi2 * fc.MdnPerturbatorS2 ).Sin() );
    }
}
