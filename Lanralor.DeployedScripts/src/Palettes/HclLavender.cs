using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// HCL ramp with a lavender hue of 0.8 held throughout.
/// </summary>
public class HclLavender : BitonalHclPalette<DummyScriptConfiguration>
{
    protected override BitonalHclPaletteConfiguration Configuration
        => new(ch1: 0.8, cj1: 0.8, ch2: 0.8, cj2: 0.8, cs1: 1,
               s1: 1, h1: 0.0, s2: 1.0, h2: 0.0,
               deltaG: 0, deltaB: 1.4, gGammaApproximation: 0.7,
               gamma: 0.5);
}
