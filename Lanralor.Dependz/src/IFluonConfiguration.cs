using ColorManagement.ColorModels;

using Got.Libraries;
using System.ComponentModel;

namespace Lanralor.Dependz;

public enum LightnessDuringDesaturationMode {
    BlackToWhite,
    WhiteToBlack,
    LightToBlack,
    DarkToWhite
}

public enum PixelWithErrorRenderMode {
    Minimum,
    Maximum,
    ColorForSkipRender
}

public enum PaletteVariant {
    Specific,
    Proportional,
    CaramelLava,
    ChocolateDusk,
    ChocolateEclipse,
    ChocolateMidnight,
    ChocolateNight,
    ChocolateSunset,
    DragonFire,
    DragonLava,
    EdgesBleak,
    EdgesDarkHue1NarrowHue2Wide,
    EdgesDarkMiddleSharp,
    EdgesDarkMiddleSoft,
    EdgesLightMiddleSharp,
    EdgesLightMiddleSoft,
    EdgesBrightMiddleSharp,
    EdgesBrightMiddleSoft,
    EdgesFullMiddleSharp,
    EdgesFullMiddleSoft,
    Enlighten,
    Monotonal,
    Straight,
    Grayscale20,
    VAlt
}

public enum ReducedColorKaleidoscopeMode {
    None,
    ReverseAll,
    ReverseHalves,
    MirrorAll,
    MirrorHalves,
    ReverseHalvesMirrorHalves,
    ReverseAllMirrorHalves,
    ReverseAllReverseHalvesMirrorHalves,
    Horrible
}

public enum RgbLuminanceAdjustmentForGradientsMode {
    None,
    Linear,
    DoubleLinear,
    LinearPerceptual,
    DoubleLinearPerceptual
}

public enum UnescapedPixelRenderMode {
    Normal,
    Minimum,
    Maximum,
    ColorForSkipRender
}

/// <summary>
/// Settings for one render; each animation segment holds another instance of this interface, so one
/// shape serves the start and every segment.
/// </summary>
public interface IFluonConfiguration {

    string GenartName { get; set; }
    string Project { get; set; }
    string Author { get; set; }
    string NftDecryptionKeyPrefix { get; set; }
    string License { get; set; }
    string Autograph { get; set; }

    //have animation, override rendering width for the medium and large sizes, and make all frames same size
    int MediumAndLargeRenderWidthOverrideInt { get; }

    double ForcedRenderHeightAspectRatio { get; set; }

    string ConvertColorspaceSourceProfileFilePathOverride { get; set; }
    string ConvertColorspaceTargetProfileFilePathOverride { get; set; }
    string AnimationPackerParameter { get; set; }

    int SignatureBackgroundColorLightnessShift { get; set; }
    int? SignatureBorderColorLightnessOverrideDistance { get; set; }

    // Dimensions
    int Dimensions { get; set; } //Two or three could be used, but code is not ready for 3
    int AxisNumberForStratumWidth { get; set; }  //normally axis 0, the x axis
    /// <summary>
    /// Derived from AxisNumberForStratumWidth; use this one, not the axis number, to index a point
    /// array.
    /// </summary>
    int AxisIndexForStratumWidth { get; }   //index to use in a double[Dimensions] representation of a point on the stratum
    int AxisNumberForStratumHeight { get; set; }  //normally axis 1, the y axis 
    /// <summary>
    /// Derived from AxisNumberForStratumHeight; use this one, not the axis number, to index a point
    /// array.
    /// </summary>
    int AxisIndexForStratumHeight { get; }   //index to use in a double[Dimensions] representation of a point on the stratum
    double StratumWidth { get; set; }
    double StratumHeight { get; set; }
    double StratumWidthFractionToSkipRendering { get; set; }
    double ForcedStratumHeightAspectRatio { get; set; }

    // Domains
    bool MdnFirstAngleMustBePositiveOnAtan { get; set; }   //true to fix negative angles on 2D atan
    /// <summary>
    /// Paired with MdnOperationFlags.ReduceBeforeSelectOperations, which carries the same choice as
    /// a flag bit.
    /// </summary>
    bool MdnReduceBeforeSelectOperations { get; set; }     //true to reduce before apply select type operations (Norm, Abs)

    // Domain Projector
    Mdn DomainOrigin { get; set; }
    string DomainProjectorName { get; set; }
    string DomainProjectorDescription { get; set; }

    // for old style projector with two data types, two scales and one matrix
    double DomainProjectorS1 { get; set; }
    double DomainProjectorS2 { get; set; }
    Mdn DomainProjectorM1 { get; set; }
    Mdn DomainProjectorM2 { get; set; }

    // for new style projectors
    string DomainProjectorScriptConfiguration { get; set; }

    // Fluon Generator
    string FluonGeneratorName { get; set; }
    string FluonGeneratorDescription { get; set; }

    double FluonGeneratorS1 { get; set; }
    double FluonGeneratorS2 { get; set; }
    Mdn FluonGeneratorM1 { get; set; }
    Mdn FluonGeneratorM2 { get; set; }

    string FluonGeneratorScriptConfiguration { get; set; }

    // significant parameters shared by Escaper and Generator; if changed, must modify the shared code in both
    int MaximumIterations { get; set; }

    // for old style fluon escaper
    string MdnEscaperName { get; set; }
    string MdnEscaperDescription { get; set; }

    // for old style fluon escaper with two data types, two scales and a threshold
    double MdnEscaperS1 { get; set; }
    double MdnEscaperS2 { get; set; }

    /// <summary>
    /// Used by the older escapers together with MdnEscaperS1 and MdnEscaperS2.
    /// </summary>
    double EscapeThreshold { get; set; }

    // for new style escapers
    string MdnEscaperScriptConfiguration { get; set; }

    /// <summary>
    /// When false, the escaper is only tested on values produced by iteration, not on the starting
    /// codomain.
    /// </summary>
    bool AlsoApplyMdnEscaperOnInitialCodomain { get; set; }   // true to also call the escaper on the initial codomain value

    // for old style reducer
    string MdnReducerName { get; set; }
    string MdnReducerDescription { get; set; }

    // for old style fluon reducer with two data types, two scales no others
    double MdnReducerS1 { get; set; }
    double MdnReducerS2 { get; set; }

    // for new style reducers
    string MdnReducerScriptConfiguration { get; set; }

    // for old style fluon perturbator
    string MdnPerturbatorName { get; set; }
    string MdnPerturbatorDescription { get; set; }

    // for old style fluon perturbator with two data types, two scales no others
    double MdnPerturbatorS1 { get; set; }
    double MdnPerturbatorS2 { get; set; }

    // for new style perturbators
    string MdnPerturbatorScriptConfiguration { get; set; }

    // for reduced domain values that are visible in the color
    double ReducedMdnInnerScale { get; set; }
    double ReducedMdnInnerOffset { get; set; }
    TransferFunction ReducedMdnInnerTransferFunction { get; set; }
    double ReducedMdnMiddleScale { get; set; }
    double ReducedMdnMiddleOffset { get; set; }
    TransferFunction ReducedMdnMiddleTransferFunction { get; set; }
    double ReducedMdnOuterScale { get; set; }
    double ReducedMdnOuterOffset { get; set; }
    TransferFunction ReducedMdnOuterTransferFunction { get; set; }

    // for old style fluon scalar reducer
    string ScalarReducerName { get; set; }
    string ScalarReducerDescription { get; set; }

    // for old style fluon scalar reducer with two data types, two scales
    double ScalarReducerS1 { get; set; }
    double ScalarReducerS2 { get; set; }

    // for new style scalar reducers
    string ScalarReducerScriptConfiguration { get; set; }

    bool ScalarReducerPostAbs { get; set; }

    /// <summary>
    /// Manual min, mid and max for the reduced scalar, used when the computed values are switched
    /// off.
    /// </summary>
    double ManualReducedScalarMin { get; set; }
    double ManualReducedScalarMid { get; set; }
    double ManualReducedScalarMax { get; set; }
    /// <summary>
    /// Images and animations are switched separately, so an animation can keep fixed bounds across
    /// frames while stills use computed ones.
    /// </summary>
    bool UseComputedReducedScalarMinMidMaxForImages { get; set; }
    bool UseComputedReducedScalarMinMidMaxForAnimations { get; set; }
    /// <summary>
    /// Sets where the computed mid value falls between the computed min and max.
    /// </summary>
    double ComputedReducedScalarMidFraction { get; set; }

    /// <summary>
    /// One color reducer for each range: low, high and infinite.
    /// </summary>
    IColorReducerConfiguration LowRangeColorReducer { get; set; }
    IColorReducerConfiguration HighRangeColorReducer { get; set; }
    IColorReducerConfiguration InfiniteRangeColorReducer { get; set; }

    double ReducedColorOffset { get; set; }
    bool MirrorWhenReducedColorFrequencyAndOffset { get; set; }

    string ColorExtractorName { get; set; }
    string ColorExtractorDescription { get; set; }

    double ColorExtractorS1 { get; set; }
    double ColorExtractorS2 { get; set; }
    string ColorExtractorScriptConfiguration { get; set; }

    // Palettes
    string PaletteName { get; set; }
    string PaletteDescription { get; set; }
    string PaletteScriptConfiguration { get; set; }   // all data is in the script
    /// <summary>
    /// Each overriding configuration is applied only while its Use flag is true.
    /// </summary>
    bool UsePaletteOverridingConfiguration { get; set; }
    IPaletteConfiguration PaletteOverridingConfiguration { get; set; }
    bool UseBitonalGradientPaletteOverridingConfiguration { get; set; }
    IBitonalGradientPaletteConfiguration BitonalGradientPaletteOverridingConfiguration { get; set; }

    ColorSpaceName HclColorSpace { get; set; }   //colorspace to convert HCL values into for color HCL/Gradient to be RGB for storing in image
    bool BringHclInGamutOfColorSpace { get; set; }  // true to reduce colors to target color space HCL range 
    UnescapedPixelRenderMode UnescapedPixelRenderMode { get; set; }
    PixelWithErrorRenderMode PixelWithErrorRenderMode { get; set; }
    ITypeableColor ColorForSkipRender { get; set; }
    /// <summary>
    /// Read-only; derived from ColorForSkipRender.
    /// </summary>
    IRgb16Bits ColorForSkipRenderAsRgb { get; }
    double PaletteScalarMin { get; set; }
    double PaletteScalarMax { get; set; }
    IAntialiasingConfiguration Antialiasing { get; set; }

    /// <summary>
    /// Switches the active palette to the manual gradient marks below.
    /// </summary>
    bool UseManualPalette { get; set; }
    IGradientPaletteMarkList ManualPaletteGradientMarks { get; set; }

    // Mosaics
    bool GenerateMosaics { get; set; }
    /// <summary>
    /// Read-only lists; each column count is meant to pair with a row count to give one mosaic grid
    /// size.
    /// </summary>
    IList<int> MosaicColumns { get; }
    IList<int> MosaicRows { get; }
    int NumberOfMosaicsForEachGridSize { get; set; }

    // Animation Segments - each segment: what will change at that point for this segment
    IAnimationSegmentConfigurationList AnimationSegments { get; set; }

    // How to constuct a poster frame for an animation
    double AnimationPosterGlobalFrameFraction { get; set; }
    IPartialAnimationConfiguration PartialAnimation { get; set; }

    // some internal properties, used to enforce consistency between manual palette creation and css storage
    bool ManualPaletteRequiresFillingToBeValid { get; }
    bool ManualPaletteIsActiveAndRequiresFilling { get; }

    /// <summary>
    /// Cloning lets a segment or edit change settings without altering the source configuration.
    /// </summary>
    IFluonConfiguration Clone();
    void Validate();
    void ActivateManualPaletteAndFillIfRequired();
    void FillManualPaletteIfRequired();
    bool HasAnimation();
}
