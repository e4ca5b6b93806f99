namespace Lanralor.Dependz;

/// <summary>
/// What a palette computes its colours with: the palette configuration after user overrides.
/// </summary>
public interface IPaletteContext
{
    IPaletteConfiguration OverriddenConfiguration { get; }

    /// <summary>
    /// Short alias for OverriddenConfiguration.
    /// </summary>
    IPaletteConfiguration OC { get; }
}
