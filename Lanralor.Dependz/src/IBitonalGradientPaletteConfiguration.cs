/*
 * Configuration of a two-tone gradient palette in which every stored setting is nullable, so any
 * value can stay unset. Settings come as edges, two inflections, two hue, saturation and lightness
 * tones, and a tint. Each tone curve repeats the same MidX, MidY, ShadowsPower and HighlightsPower
 * quartet. Clone, InitializeDefault and Override return whole configurations, while Validate and
 * MakeMonotonal act on the current one.
 */
using Got.Libraries;




namespace Lanralor.Dependz
    {
    public interface IBitonalGradientPaletteConfiguration
        {
        int? EdgesHue { get; set; }

        int? EdgesSaturation { get; set; }

        int? EdgesLightness { get; set; }

        int? MarksCountPerTone { get; set; }

        /// <summary>
        /// Start and End bound the first inflection and the quartet shapes it; the second
        /// inflection repeats the same six members.
        /// </summary>
        double? ToneInflection1Start { get; set; }

        double? ToneInflection1End { get; set; }

        double? ToneInflection1MidX { get; set; }

        double? ToneInflection1MidY { get; set; }

        double? ToneInflection1ShadowsPower { get; set; }

        double? ToneInflection1HighlightsPower { get; set; }

        double? ToneInflection2Start { get; set; }

        double? ToneInflection2End { get; set; }

        double? ToneInflection2MidX { get; set; }

        double? ToneInflection2MidY { get; set; }

        double? ToneInflection2ShadowsPower { get; set; }

        double? ToneInflection2HighlightsPower { get; set; }

        /// <summary>
        /// Hue tones hold a single integer value plus an end shift, unlike lightness tones, which
        /// carry separate Start and End values.
        /// </summary>
        int?    ToneHue1 { get; set; }

        int?    ToneHue1EndShift { get; set; }

        double? ToneHue1MidX { get; set; }

        double? ToneHue1MidY { get; set; }

        double? ToneHue1ShadowsPower { get; set; }

        double? ToneHue1HighlightsPower { get; set; }

        int?    ToneHue2 { get; set; }

        int?    ToneHue2EndShift { get; set; }

        double? ToneHue2MidX { get; set; }

        double? ToneHue2MidY { get; set; }

        double? ToneHue2ShadowsPower { get; set; }

        double? ToneHue2HighlightsPower { get; set; }

        /// <summary>
        /// Saturation tones hold one integer value with no start, end or shift, unlike the hue and
        /// lightness tones.
        /// </summary>
        int?    ToneSaturation1 { get; set; }

        double? ToneSaturation1MidX { get; set; }

        double? ToneSaturation1MidY { get; set; }

        double? ToneSaturation1ShadowsPower { get; set; }

        double? ToneSaturation1HighlightsPower { get; set; }

        int?    ToneSaturation2 { get; set; }

        double? ToneSaturation2MidX { get; set; }

        double? ToneSaturation2MidY { get; set; }

        double? ToneSaturation2ShadowsPower { get; set; }

        double? ToneSaturation2HighlightsPower { get; set; }

        int? ToneLightness1Start { get; set; }

        int? ToneLightness1End { get; set; }

        double? ToneLightness1MidX { get; set; }

        double? ToneLightness1MidY { get; set; }

        double? ToneLightness1ShadowsPower { get; set; }

        double? ToneLightness1HighlightsPower { get; set; }

        int? ToneLightness2Start { get; set; }

        int? ToneLightness2End { get; set; }

        double? ToneLightness2MidX { get; set; }

        double? ToneLightness2MidY { get; set; }

        double? ToneLightness2ShadowsPower { get; set; }

        double? ToneLightness2HighlightsPower { get; set; }

        /// <summary>
        /// The tint group: a nullable switch plus its own hue, saturation and lightness.
        /// </summary>
        bool?   UseTint { get; set; }

        int?    TintHue { get; set; }

        int?    TintSaturation { get; set; }

        int?    TintLightness { get; set; }

        bool HasEdge1 { get; }

        bool HasEdge2 { get; }

        /// <summary>
        /// These are read-only, with no setters. The two edge-hue variants name tone hues 1 and 2
        /// in opposite orders.
        /// </summary>
        int? EdgesHueOrToneHue1OrToneHue2 { get; }

        int? EdgesHueOrToneHue2OrToneHue1 { get; }

        int? TintHueOrToneHue1OrToneHue2 { get; }

        /// <summary>
        /// The full value of a saturation or lightness (10000), and its half (5000), that palettes
        /// fall back to when no value is set.
        /// </summary>
        int BrightStandardValue { get; }

        int BrightHalfStandardValue { get; }



        IBitonalGradientPaletteConfiguration Clone();

        void Validate();

        IBitonalGradientPaletteConfiguration InitializeDefault();

        /// <summary>
        /// Takes a second configuration and returns the configuration type, so a result can be
        /// passed on to Clone, Validate or another Override.
        /// </summary>
        IBitonalGradientPaletteConfiguration Override( IBitonalGradientPaletteConfiguration overridingConfiguration );

        void MakeMonotonal();
        }
    }
