// #lib PaletteToneExtensions
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;
using System;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes
{
    public class Brown : BitonalGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// Only for the Monotonal variant, applies PassionTone1 for the current color model and
        /// then MakeMonotonal; other variants keep the base configuration as returned.
        /// </summary>
        protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
        {
            IBitonalGradientPaletteConfiguration bgpConfig = base.GetSpecificConfiguration(fc, paletteContext);

            ColorModelName cm = paletteContext.OC.ColorModel.Value;

            if (PX.OC.PaletteVariant == PaletteVariant.Monotonal)
            {
                bgpConfig.PassionTone1(cm);
                bgpConfig.MakeMonotonal();
            }

            return bgpConfig;
        }

        /// <summary>
        /// Supports only the Hsl color model and throws InvalidOperationException for any other.
        /// </summary>
        protected override IGradientPaletteMarkList GetSpecificVariantMarks(IFluonConfiguration fc)
        {
            ColorModelName cm = PX.OC.ColorModel.Value;

            int h = 0;
            // Unset values fall back to fixed defaults: edge saturation 3500, edge lightness 500,
            // tint saturation 2500, and tint lightness to BrightStandardValue.
            int se = BGPC.OC.EdgesSaturation ?? 3500;
            int le = BGPC.OC.EdgesLightness ?? 500;
            int st = BGPC.OC.TintSaturation ?? 2500;
            int lt = BGPC.OC.TintLightness ?? BGPC.OC.BrightStandardValue;

            if (cm == ColorModelName.Hsl)
            {
                // All marks use hue 0 and mirror around the 0.5 tint mark: lightness is 1500 at
                // 0.1 and 0.9, then 6000 at 0.35 and 0.65.
                return new BitonalGradientPaletteVariant(fc, PX, BGPC, new BitonalGradientPaletteToneMarkDatas
                {
                    { 0,   h, se, le },

                    { 0.1, h, 3500, 1500 },
                    { 0.35, h, 3000, 6000 },

                    { 0.5, h, st, lt, true },

                    { 0.65, h, 3000, 6000 },
                    { 0.9, h, 3500, 1500 },
                    { 1,   h, se, le },
                }, lightnessCanBeScaled: true
                ).ToMarkList();
            }

            throw new InvalidOperationException();
        }
    }
}
