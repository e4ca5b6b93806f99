/*
 * Applies GammaConverter's curve for the given color space to each channel in either direction.
 * Each channel is handled on its own, so its result depends only on that channel's input and the
 * color space.
 */
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public static class LinearRgbConverter
{
    public static IRgbScalar ToLinear(IRgbScalar rgb, ColorSpaceName colorSpaceName)
    { 
        double r = GammaConverter.ToLinear(rgb.R, colorSpaceName);
        double g = GammaConverter.ToLinear(rgb.G, colorSpaceName);
        double b = GammaConverter.ToLinear(rgb.B, colorSpaceName);

        return RgbScalar.FromRgbScalar(r, g, b);
    }
    public static IRgbScalar FromLinear(IRgbScalar rgb, ColorSpaceName colorSpaceName)
    {
        double r = GammaConverter.FromLinear(rgb.R, colorSpaceName);
        double g = GammaConverter.FromLinear(rgb.G, colorSpaceName);
        double b = GammaConverter.FromLinear(rgb.B, colorSpaceName);

        return RgbScalar.FromRgbScalar(r, g, b);
    }
}
