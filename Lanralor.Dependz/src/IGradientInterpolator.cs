/*
 * Maps a scalar to a pixel color, using interpolators taken from gradient marks and a palette
 * context.
 */
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public interface IGradientInterpolator {
    PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar);
    void GetInterpolators(IFluonConfiguration fc, IPaletteContext paletteContext, IGradientPaletteMarkList marks);
}
