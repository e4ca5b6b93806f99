/*
 * Palette backed by gradient marks, exposing its cached mark list.
 */
namespace Lanralor.Dependz;

public interface IGradientPalette: IPalette {
    IGradientPaletteMarkList CachedMarks { get; }
}
