namespace Lanralor.Dependz;

// This interface has all objects/configurations required to determine the color of a pixel
// It does not include settings that dont participate in computaiton such as generator name etc.
public interface IFluonContext {

    /// <summary>
    /// Starting settings; frame settings are passed separately to InitializeFrameState.
    /// </summary>
    IFluonConfiguration FluonConfigurationAtStart { get; }

    IList<IAnimationDriversForSegment> AnimationDriversForSegments { get; }

    IDomainProjector DomainProjector { get; }
    IFluonGenerator FluonGenerator { get; }
    IMdnEscaper MdnEscaper { get; }
    IMdnReducer MdnReducer { get; }
    IMdnPerturbator MdnPerturbator { get; }
    IScalarReducer ScalarReducer { get; }
    IColorReducer LowRangeColorReducer { get; }
    IColorReducer HighRangeColorReducer { get; }
    IColorReducer InfiniteRangeColorReducer { get; }
    IColorExtractor ColorExtractor { get; }
    IPalette ScriptPalette { get; }
    IGradientPalette ManualGradientPalette { get; }
    /// <summary>
    /// Either ScriptPalette or ManualGradientPalette, depending on the settings.
    /// </summary>
    IPalette ActivePalette { get; }

    bool HasAnimationFromSegment(int i);   //True if animating from segment i to segment i+1

    void InitializeFrameState(IFluonConfiguration fc);  // for next frame
}
