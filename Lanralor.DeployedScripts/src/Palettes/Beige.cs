// #lib PaletteToneExtensions
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;
using System;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes
{
    public class Beige : BitonalGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// Starts from the base configuration and, only for the Monotonal palette variant, applies
        /// CaramelTone1 and CaramelTone2 for the current color model; any other variant gets the
        /// base configuration back unchanged.
        /// </summary>
        protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
        {
            IBitonalGradientPaletteConfiguration bgpConfig = base.GetSpecificConfiguration(fc, paletteContext);

            ColorModelName cm = paletteContext.OC.ColorModel.Value;

            if (PX.OC.PaletteVariant == PaletteVariant.Monotonal)
            {
                bgpConfig.CaramelTone1(cm);
                bgpConfig.CaramelTone2(cm);
            }

            return bgpConfig;
        }

        /// <summary>
        /// Builds marks only for the Hsl color model; any other model throws
        /// InvalidOperationException.
        /// </summary>
        protected override IGradientPaletteMarkList GetSpecificVariantMarks(IFluonConfiguration fc)
        {
            ColorModelName cm = PX.OC.ColorModel.Value;

            int h = 750;
            // Edge marks use the configured edge saturation and lightness, falling back to
            // BrightStandardValue and BrightHalfStandardValue; the middle tint falls back to
            // BrightStandardValue for both.
            int se = BGPC.OC.EdgesSaturation ?? BGPC.OC.BrightStandardValue;
            int le = BGPC.OC.EdgesLightness ?? BGPC.OC.BrightHalfStandardValue;
            int st = BGPC.OC.TintSaturation ?? BGPC.OC.BrightStandardValue;
            int lt = BGPC.OC.TintLightness ?? BGPC.OC.BrightStandardValue;

            if (cm == ColorModelName.Hsl)
            {
                // Marks mirror around the 0.5 tint mark, all at hue 750: going inward from each
                // edge, lightness is 9000, 9600, 7200, then 8000, at saturation 10000.
                return new BitonalGradientPaletteVariant(fc, PX, BGPC, new BitonalGradientPaletteToneMarkDatas
                {
                    { 0,   h, se, le },

                    { 0.1, h, 10000, 9000 },
                    { 0.2, h, 10000, 9600 },
                    { 0.3, h, 10000, 7200 },
                    { 0.4, h, 10000, 8000 },

                    { 0.5, h, st, lt, true },

                    { 0.6, h, 10000, 8000 },
                    { 0.7, h, 10000, 7200 },
                    { 0.8, h, 10000, 9600 },
                    { 0.9, h, 10000, 9000 },

                    { 1,   h, se, le },
                }, lightnessCanBeScaled: true
                ).ToMarkList();
            }

            throw new InvalidOperationException();
        }
    }
}
