using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// HCJ ramp; the parameters are plain values, with the hue going from 0.2 in tone 1 to 0.7 in tone 2.
/// </summary>
public class HcjCaramelBlue : BitonalHcjPalette<DummyScriptConfiguration>
{
    protected override BitonalHclPaletteConfiguration Configuration
        => new(
            ch1: 0.2, cj1: 0.2, ch2: 0.7, cj2: 0.7, cs1: 0.5,
            s1: 1.0, h1: 0.0, s2: 1.0, h2: 0.0,
            deltaG: 0, deltaB: 1.0, gGammaApproximation: 1.0,
            gamma: 0.5);
}
