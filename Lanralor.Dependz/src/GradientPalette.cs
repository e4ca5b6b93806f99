/*
 * Base for palettes built from a list of gradient marks. InitializeCache asks the subclass for its
 * marks through GetMarks, runs PaletteExtensions.ValidateMarks on them and only then stores them
 * in Marks, which CachedMarks exposes to callers. The Hsl, Hsv, Hcj and Hcl helpers let a GetMarks
 * implementation build fixed marks from integer components in a named color model.
 */
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz
{
    public abstract class GradientPalette<TScriptConfiguration> : Palette<TScriptConfiguration>, IGradientPalette
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Null until the first InitializeCache; a subclass that reads it in its own
        /// InitializeCache must call base.InitializeCache first.
        /// </summary>
        protected IGradientPaletteMarkList Marks;

        protected abstract IGradientPaletteMarkList GetMarks(IFluonConfiguration fc);

        public override int FullSize => 65536;

        public override int QuickSize => 256;

        public IGradientPaletteMarkList CachedMarks
            => Marks;

        protected override void InitializeCache(IFluonConfiguration fc)
        {
            var marks = GetMarks(fc);
            // Validation comes before the assignment, so if it throws, Marks keeps its previous
            // value rather than taking the rejected list.
            PaletteExtensions.ValidateMarks(marks, false);

            Marks = marks;
        }

        /// <summary>
        /// The four helpers differ only in the ColorModelName they pass; the third integer is the
        /// model's third component, whatever that model calls it.
        /// </summary>
        protected IGradientPaletteMark Hsl(double inflection,
                                           int hue, int saturation, int lightness,
                                           bool isTint = false)
            => PaletteExtensions.GetFixedMarkFromTypeableColor(
                inflection, hue, saturation, lightness, ColorModelName.Hsl, isTint);

        protected IGradientPaletteMark Hsv(double inflection,
                                           int hue, int saturation, int lightness,
                                           bool isTint = false)
            => PaletteExtensions.GetFixedMarkFromTypeableColor(
                inflection, hue, saturation, lightness, ColorModelName.Hsv, isTint);

        protected IGradientPaletteMark Hcj(double inflection,
                                           int hue, int saturation, int lightness,
                                           bool isTint = false)
            => PaletteExtensions.GetFixedMarkFromTypeableColor(
                inflection, hue, saturation, lightness, ColorModelName.Hcj, isTint);

        protected IGradientPaletteMark Hcl(double inflection,
                                           int hue, int saturation, int lightness,
                                           bool isTint = false)
            => PaletteExtensions.GetFixedMarkFromTypeableColor(
                inflection, hue, saturation, lightness, ColorModelName.Hcl, isTint);
    }
}
