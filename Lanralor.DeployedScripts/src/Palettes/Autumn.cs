/*
 * Supplies the colour marks for the Autumn palette on top of MonotoneCubicGradientPalette, picking
 * the mark list by the colour model in the palette context.
 */
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;
using System;

namespace Lanralor.DeployedScripts.Palettes
{
    public class Autumn : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// Only HSL marks are defined here; any other colour model throws.
        /// </summary>
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            // The colour model is read from PX rather than from the fc argument.
            ColorModelName cm = PX.OC.ColorModel.Value;

            if (cm == ColorModelName.Hsl)
            {
                // Positions rise from 0 to 1, and the first and last marks match. From 0.59 to
                // 0.91 the marks mirror about 0.75, where lightness falls to 0; for example, 0.65
                // and 0.85 both give 4300. The 0.5 mark is the only one flagged as the tint.
                return new GradientPaletteMarkList {
                    Hsl( 0.000,  830, 10000, 10000 ),
                    Hsl( 0.025,  830, 10000,  9600 ),
                    Hsl( 0.150,  750,  9000,  4400 ),
                    Hsl( 0.210,  750, 10000,  9000 ),
                    Hsl( 0.300,  750, 10000,  2400 ),
                    Hsl( 0.350,  750,  9000,  4400 ),

                    Hsl( 0.475,  830, 10000,  9600 ),
                    Hsl( 0.500,  830,  10000, 10000, isTint: true ),
                    Hsl( 0.590, 6000, 10000,  6700 ),
                    Hsl( 0.650, 6000, 10000,  4300 ),
                    Hsl( 0.700, 6000, 10000,  2300 ),
                    Hsl( 0.735, 6000, 10000,   600 ),
                    Hsl( 0.750, 6000, 10000,     0 ),
                    Hsl( 0.765, 6000, 10000,   600 ),
                    Hsl( 0.800, 6000, 10000,  2300 ),
                    Hsl( 0.850, 6000, 10000,  4300 ),
                    Hsl( 0.910, 6000, 10000,  6700 ),
                    Hsl( 1.000,  830, 10000, 10000 )
                };
            }

            throw new InvalidOperationException();
        }
    }
}
