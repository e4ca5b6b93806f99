/*
 * Builds a monotone cubic gradient palette from thirteen fixed HSL marks and sets the
 * reduced-color kaleidoscope mode to Horrible on top of the base palette configuration. Only the
 * Hsl color model is handled, and any other model throws.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class MandelbrotCauliflowerSpiral : MonotoneCubicGradientPalette<DummyScriptConfiguration>
{
    /// <summary>
    /// Starts from the base configuration and changes only the kaleidoscope mode, so every other
    /// setting comes from the base.
    /// </summary>
    protected override IPaletteConfiguration GetPaletteConfiguration(IFluonConfiguration fc)
    {
        var conf = base.GetPaletteConfiguration(fc);

        conf.ReducedColorKaleidoscope = ReducedColorKaleidoscopeMode.Horrible;

        return conf;
    }

    /// <summary>
    /// Marks run from position 0 to 1, and lightness is 0 at both ends. The hue stays between 700
    /// and 1150 up to 0.4000, the mark flagged true, then holds at 6000 from 0.4810 onward.
    /// </summary>
    protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
    {
        var colorModel = PX.OC.ColorModel.Value;

        if (colorModel == ColorModelName.Hsl)
        {
            return new GradientPaletteMarkList
            {
                Hsl(0.0000,  950, 10000, 0, false),
                Hsl(0.0500,  960, 10000, 1600, false),
                Hsl(0.1167,  970, 10000, 3200, false),
                Hsl(0.1833,  990, 8000, 5200, false),
                Hsl(0.2500, 1000, 10000, 7600, false),
                Hsl(0.3280,  700, 10000, 2900, false),
                Hsl(0.4000, 1150, 10000, 10000, true),
                Hsl(0.4810, 6000, 10000, 9100, false),
                Hsl(0.5650, 6000, 10000, 2800, false),
                Hsl(0.6667, 6000, 10000, 7600, false),
                Hsl(0.7833, 6000, 10000, 3050, false),
                Hsl(0.9000, 6000, 10000,  650, false),
                Hsl(1.0000, 6000, 10000, 0, false),
            };
        }

        // Reached for every model except Hsl, because no marks are defined for any other.
        throw new InvalidOperationException($"Unhandled color model \"{colorModel}\"");
    }
}
