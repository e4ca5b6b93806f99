using ColorManagement.Conversions;
using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// A color described in words for the NFT descriptors: one of twelve hue names, 30 degrees
    /// each and centred on red at 0 (or "Gray" when the color has little chroma), a lightness of
    /// "Dark", "Medium" or "Light", and the typeable HSL text of the color.
    /// </summary>
    public class RoughNamedColor
    {
        public const double GrayChromaMax = 0.1;

        public static readonly string[] HueNames =
        {
            "Red", "Orange", "Yellow", "Chartreuse", "Green", "Spring green",
            "Cyan", "Azure", "Blue", "Violet", "Magenta", "Rose"
        };

        public string Hue { get; }

        public string Lightness { get; }

        public string TypeableColor { get; }

        private RoughNamedColor(string hue, string lightness, string typeableColor)
        {
            Hue = hue;
            Lightness = lightness;
            TypeableColor = typeableColor;
        }

        public static RoughNamedColor Get(PixelRgbColor color)
        {
            var rgb = color.ToRgbScalar();
            var hsl = HslConverter.FromRgb(rgb);
            var chroma = Math.Max(rgb.R, Math.Max(rgb.G, rgb.B)) - Math.Min(rgb.R, Math.Min(rgb.G, rgb.B));
            // H is a fraction of the full circle; half a sector is added so that each name is
            // centred on its hue, e.g. 350 degrees is still red.
            var hue = chroma < GrayChromaMax ? "Gray" : HueNames[(int)Math.Floor(hsl.H * HueNames.Length + 0.5) % HueNames.Length];
            var lightness = hsl.L < 1.0 / 3.0 ? "Dark" : hsl.L < 2.0 / 3.0 ? "Medium" : "Light";
            return new RoughNamedColor(hue, lightness, TypeableColorConverter.FromHsl(hsl).Value);
        }
    }
}
