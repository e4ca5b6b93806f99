/*
 * Holds the palette configuration after defaults and overrides are merged.
 */
namespace Lanralor.Dependz;

public class PaletteContext : IPaletteContext
{
    public IPaletteConfiguration OverriddenConfiguration { get; set; } = null!;
    public IPaletteConfiguration OC => OverriddenConfiguration;
}
