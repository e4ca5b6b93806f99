/*
 * Script palette that maps color scalars to pixel colors, either directly, through an integer
 * color index, or for showcase display. It has a full size and a quick size, and both
 * initialization and loading take a flag saying whether the full size is used.
 */
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public interface IPalette : IScript {
    IPaletteContext PX { get; }

    int FullSize { get; }
    int QuickSize { get; }
    bool UseFullPaletteSize { get; }

    void Validate(IFluonConfiguration fc);
    void InitializeGlobalState(IFluonConfiguration fc, bool useFullPaletteSize);
    void Load(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize);
    PixelRgbColor GetColor(int colorIndex);
    int GetColorIndex(double colorScalar);
    PixelRgbColor GetColorFromScalar(double colorScalar);
    PixelRgbColor GetColorForShowcase(double colorScalar);
}
