using Got.Libraries;

namespace Lanralor.Dependz;

/// <summary>
/// Every member is nullable: null means unset, so InitializeDefault or Override can fill it.
/// </summary>
public interface IPaletteConfiguration {

    ReducedColorKaleidoscopeMode? ReducedColorKaleidoscope { get; set; }

    // PaletteVariant
    PaletteVariant? PaletteVariant { get; set; }

    // Color model and interpolator
    ColorModelName? ColorModel { get; set; }
    GradientInterpolator? GradientInterpolator { get; set; }

    // Palette configuration
    double? PaletteS1 { get; set; }
    double? PaletteS2 { get; set; }
    double? PaletteS3 { get; set; }
    RgbLuminanceAdjustmentForGradientsMode? RgbLuminanceAdjustmentForGradients { get; set; }

    IPaletteConfiguration Clone();
    void Validate();

    // InitializeDefault will fill in any null values; this is what should be used to load and validate
    IPaletteConfiguration InitializeDefault();

    // Override merges with an overriding configuration, replacing only non null values - never sets to null
    IPaletteConfiguration Override(IPaletteConfiguration overridingConfiguration);
}
