using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// HCL ramp with one caramel hue of 0.0850 held for both tones.
/// </summary>
public class HclCaramel : BitonalHclPalette<DummyScriptConfiguration>
{
    protected override BitonalHclPaletteConfiguration Configuration
        => new(ch1: 0.0850, cj1: 0.0850, ch2: 0.0850, cj2: 0.0850, cs1: 0.8,
               s1: 0.8, h1: 0.0, s2: 1.0, h2: 0.0,
               deltaG: 0, deltaB: 0.7, gGammaApproximation: 1.4,
               gamma: 0.5);
}
