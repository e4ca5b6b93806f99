/*
 * Sets the hues of a bitonal gradient palette by colour name. Every named hue is a pair of integer
 * constants, one for the Hsl and one for the Hcj color model. Each Tone 1 or Tone 2 method hands
 * its pair, with the caller's colorModel and a default fallback, to
 * PaletteExtensions.SelectForColorModel and stores the result in ToneHue1 or ToneHue2. It then
 * calls the matching end-shift helper, which resolves an optional shift pair the same way into
 * ToneHue1EndShift or ToneHue2EndShift. The configuration is changed through its property setters
 * and nothing is returned.
 */
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Libraries
{
    public static class PaletteToneExtensions
    {
        /// <summary>
        /// Hue values for the Hsl color model; the Tone methods pair each one with the Hcj constant
        /// of the same colour, so editing one of these changes that colour only under Hsl.
        /// </summary>
        public const int PassionHueHsl = 0;
        public const int RubyHueHsl = 100;
        public const int VermilionHueHsl = 300;
        public const int CoralHueHsl = 550;
        public const int TawnyHueHsl = 650;
        public const int CaramelHueHsl = 750;
        /// <summary>
        /// Mellow caramel reuses the caramel hue under Hsl (750) and differs there only by its end
        /// shift, whereas under Hcj it has its own hue, 1700 against caramel's 1550.
        /// </summary>
        public const int MellowCaramelHueHsl = CaramelHueHsl;
        /// <summary>
        /// End shift applied by both Mellow Caramel methods under Hsl; the Hcj shift is also 200.
        /// </summary>
        public const int MellowCaramelHueShiftHsl = 200;
        public const int TangerineHueHsl = 850;
        public const int FulvousHueHsl = 950;
        public const int AmberHueHsl = 1100;
        public const int ForestHueHsl = 2800;
        public const int EmeraldHueHsl = 3600;
        public const int ViridianHueHsl = 4300;
        public const int TurquoiseHueHsl = 5300;
        public const int AzureHueHsl = 5700;
        public const int SapphireHueHsl = 6000;
        public const int UltramarineHueHsl = 6500;
        public const int IndigoHueHsl = 7100;
        public const int LavenderHueHsl = 7400;
        public const int PurpleHueHsl = 7750;
        public const int FuchsiaHueHsl = 8000;
        public const int AmaranthHueHsl = 8500;
        public const int CrimsonHueHsl = 9200;


        /// <summary>
        /// Hcj counterparts of the Hsl hues; they are not a fixed offset of them (passion is 0
        /// against 700, amber 1100 against 1950), so each pair has to be kept in step by hand.
        /// </summary>
        public const int PassionHueHcj = 700;
        public const int RubyHueHcj = 750;
        public const int VermilionHueHcj = 900;
        public const int CoralHueHcj = 1200;
        public const int TawnyHueHcj = 1400;
        public const int CaramelHueHcj = 1550;
        public const int MellowCaramelHueHcj = 1700;
        public const int MellowCaramelHueShiftHcj = 200;
        public const int TangerineHueHcj = 1800;
        public const int FulvousHueHcj = 1900;
        public const int AmberHueHcj = 1950;
        public const int ForestHueHcj = 3800;
        public const int EmeraldHueHcj = 4300;
        public const int ViridianHueHcj = 5000;
        public const int TurquoiseHueHcj = 6000;
        public const int AzureHueHcj = 6700;
        public const int SapphireHueHcj = 7100;
        public const int LavenderHueHcj = 7900;
        public const int PurpleHueHcj = 8200;
        public const int FuchsiaHueHcj = 8500;


        #region End Shift

        /// <summary>
        /// Writes ToneHue1EndShift only when at least one shift is given; with both null the
        /// earlier value stays, so a tone method called without shifts keeps whatever shift was set
        /// before it.
        /// </summary>
        public static void ApplyToneHue1EndShift(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl, int? toneHueEndShiftHcj)
        {
            // If only one of the two shifts is given, the other is still passed to
            // SelectForColorModel as null.
            if (toneHueEndShiftHsl != null || toneHueEndShiftHcj != null)
                configuration.ToneHue1EndShift = PaletteExtensions.SelectForColorModel(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj, default);
        }

        /// <summary>
        /// Works like the Tone 1 helper but writes ToneHue2EndShift, so setting one tone's shift
        /// never touches the other's.
        /// </summary>
        public static void ApplyToneHue2EndShift(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl, int? toneHueEndShiftHcj)
        {
            if (toneHueEndShiftHsl != null || toneHueEndShiftHcj != null)
                configuration.ToneHue2EndShift = PaletteExtensions.SelectForColorModel(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj, default);
        }

        #endregion

        #region Tone 1 Colors

        /// <summary>
        /// Sets ToneHue1 before the optional shift, as every Tone 1 method here does; passion
        /// passes 0 and 700.
        /// </summary>
        public static void PassionTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, PassionHueHsl, PassionHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Ruby passes 100 and 750: 100 above passion under Hsl but only 50 above under Hcj.
        /// </summary>
        public static void RubyTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, RubyHueHsl, RubyHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Vermilion passes 300 and 900, the same pair VermilionTone2 writes to ToneHue2.
        /// </summary>
        public static void VermilionTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, VermilionHueHsl, VermilionHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Coral passes 550 and 1200; any shifts given here go to ToneHue1EndShift only.
        /// </summary>
        public static void CoralTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, CoralHueHsl, CoralHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Tawny passes 650 and 1400, the same pair TawnyTone2 uses.
        /// </summary>
        public static void TawnyTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, TawnyHueHsl, TawnyHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Caramel passes 750 and 1550; called with no shifts after MellowCaramelTone1, it keeps
        /// that method's end shift of 200.
        /// </summary>
        public static void CaramelTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, CaramelHueHsl, CaramelHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Takes no shift parameters and always writes the fixed shift pair, overwriting any
        /// earlier ToneHue1EndShift; under Hsl its hue equals CaramelTone1's 750.
        /// </summary>
        public static void MellowCaramelTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, MellowCaramelHueHsl, MellowCaramelHueHcj, default);
            // Both arguments are non-null constants, so the helper's condition always holds here.
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl: MellowCaramelHueShiftHsl, toneHueEndShiftHcj: MellowCaramelHueShiftHcj);
        }

        /// <summary>
        /// Tangerine passes 850 and 1800, 100 below fulvous under both models.
        /// </summary>
        public static void TangerineTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, TangerineHueHsl, TangerineHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Fulvous passes 950 and 1900, the same pair FulvousTone2 uses.
        /// </summary>
        public static void FulvousTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, FulvousHueHsl, FulvousHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Amber passes 1100 and 1950, which is 150 above fulvous under Hsl but 50 above under Hcj.
        /// </summary>
        public static void AmberTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, AmberHueHsl, AmberHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Forest passes 2800 and 3800, a gap of 1000 between the two models.
        /// </summary>
        public static void ForestTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, ForestHueHsl, ForestHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Emerald passes 3600 and 4300, the same pair EmeraldTone2 writes to ToneHue2.
        /// </summary>
        public static void EmeraldTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, EmeraldHueHsl, EmeraldHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Sapphire passes 6000 and 7100; shifts given here leave ToneHue2EndShift as it was.
        /// </summary>
        public static void SapphireTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, SapphireHueHsl, SapphireHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Lavender passes 7400 and 7900, 300 above sapphire under Hsl but 800 above under Hcj.
        /// </summary>
        public static void LavenderTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, LavenderHueHsl, LavenderHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Purple passes 7750 and 8200, the highest pair among the Tone 1 methods.
        /// </summary>
        public static void PurpleTone1(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue1 = PaletteExtensions.SelectForColorModel(colorModel, PurpleHueHsl, PurpleHueHcj, default);
            configuration.ApplyToneHue1EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        #endregion

        #region Tone 2 Colors

        /// <summary>
        /// Tone 2 methods write ToneHue2 and route shifts through ApplyToneHue2EndShift, leaving
        /// ToneHue1 and its shift as they were; vermilion passes 300 and 900.
        /// </summary>
        public static void VermilionTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, VermilionHueHsl, VermilionHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Tawny passes 650 and 1400 for the second tone.
        /// </summary>
        public static void TawnyTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, TawnyHueHsl, TawnyHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Caramel passes 750 and 1550; without shifts it keeps any ToneHue2EndShift set earlier,
        /// such as MellowCaramelTone2's 200.
        /// </summary>
        public static void CaramelTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, CaramelHueHsl, CaramelHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Always writes the fixed shift pair to ToneHue2EndShift, replacing whatever was there;
        /// under Hcj its hue is 1700 rather than caramel's 1550.
        /// </summary>
        public static void MellowCaramelTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, MellowCaramelHueHsl, MellowCaramelHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl: MellowCaramelHueShiftHsl, toneHueEndShiftHcj: MellowCaramelHueShiftHcj);
        }

        /// <summary>
        /// Fulvous passes 950 and 1900 for the second tone.
        /// </summary>
        public static void FulvousTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, FulvousHueHsl, FulvousHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Amber passes 1100 and 1950 for the second tone.
        /// </summary>
        public static void AmberTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, AmberHueHsl, AmberHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Emerald passes 3600 and 4300, 700 apart under both models.
        /// </summary>
        public static void EmeraldTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, EmeraldHueHsl, EmeraldHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Viridian passes 4300 and 5000; its Hsl value equals emerald's Hcj value, so the two
        /// colours match across models under different names.
        /// </summary>
        public static void ViridianTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, ViridianHueHsl, ViridianHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Turquoise passes 5300 and 6000.
        /// </summary>
        public static void TurquoiseTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, TurquoiseHueHsl, TurquoiseHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Azure passes 5700 and 6700, 400 above turquoise under Hsl and 700 above under Hcj.
        /// </summary>
        public static void AzureTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, AzureHueHsl, AzureHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Sapphire passes 6000 and 7100, the same pair SapphireTone1 writes to ToneHue1.
        /// </summary>
        public static void SapphireTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, SapphireHueHsl, SapphireHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Lavender passes 7400 and 7900 for the second tone.
        /// </summary>
        public static void LavenderTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, LavenderHueHsl, LavenderHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Purple passes 7750 and 8200 for the second tone.
        /// </summary>
        public static void PurpleTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, PurpleHueHsl, PurpleHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        /// <summary>
        /// Fuchsia passes 8000 and 8500, the highest pair among the Tone 2 methods.
        /// </summary>
        public static void FuchsiaTone2(this IBitonalGradientPaletteConfiguration configuration, ColorModelName colorModel
            , int? toneHueEndShiftHsl = null, int? toneHueEndShiftHcj = null)
        {
            configuration.ToneHue2 = PaletteExtensions.SelectForColorModel(colorModel, FuchsiaHueHsl, FuchsiaHueHcj, default);
            configuration.ApplyToneHue2EndShift(colorModel, toneHueEndShiftHsl, toneHueEndShiftHcj);
        }

        #endregion
    }
}
