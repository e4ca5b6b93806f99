using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// HCL ramp with the hue going from 0.1 in tone 1 to 0.7 in tone 2.
/// </summary>
public class HclCaramelBlue : BitonalHclPalette<DummyScriptConfiguration>
{
    protected override BitonalHclPaletteConfiguration Configuration
        => new(ch1: 0.1000, cj1: 0.1000, ch2: 0.7, cj2: 0.7, cs1: 0.8,
               s1: 0.8, h1: 0.0, s2: 1.0, h2: 0.0,
               deltaG: 0, deltaB: 0.7, gGammaApproximation: 1.1,
               gamma: 0.5);
}
