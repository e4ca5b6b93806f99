/*
 * Names each configuration value that an animation thread can choose through its AnimatedParameter
 * property.
 */
namespace Lanralor.Dependz
    {
    public enum AnimatedConfigurationParameter
        {
        /// <summary>
        /// Declared first, so it is the default value zero for an unset field. Members carry no
        /// explicit values, so inserting one shifts the number of every later member.
        /// </summary>
        None,
        /// <summary>
        /// Vector settings get one member per axis (X, Y and Z), while S1 and S2 pairs get one
        /// member per component.
        /// </summary>
        DomainOrigin_X,
        DomainOrigin_Y,
        DomainOrigin_Z,
        DomainProjectorS1,
        DomainProjectorS2,
        DomainProjectorM1_X,
        DomainProjectorM1_Y,
        DomainProjectorM1_Z,
        DomainProjectorM2_X,
        DomainProjectorM2_Y,
        DomainProjectorM2_Z,
        FluonGeneratorS1,
        FluonGeneratorS2,
        FluonGeneratorM1_X,
        FluonGeneratorM1_Y,
        FluonGeneratorM1_Z,
        FluonGeneratorM2_X,
        FluonGeneratorM2_Y,
        FluonGeneratorM2_Z,
        MdnEscaperS1,
        MdnEscaperS2,
        EscapeThreshold,
        MdnReducerS1,
        MdnReducerS2,
        MdnPerturbatorS1,
        MdnPerturbatorS2,
        ReducedMdnInnerScale,
        ReducedMdnInnerOffset,
        ReducedMdnMiddleScale,
        ReducedMdnMiddleOffset,
        ReducedMdnOuterScale,
        ReducedMdnOuterOffset,
        ScalarReducerS1,
        ScalarReducerS2,
        /// <summary>
        /// The low-, high- and infinite-range color reducer groups each repeat the same five
        /// members in the same order.
        /// </summary>
        LowRangeColorReducer_S1,
        LowRangeColorReducer_S2,
        LowRangeColorReducer_Frequency,
        LowRangeColorReducer_UnescapedPixelsFrequency,
        LowRangeColorReducer_UnescapedPixelsReducedColorOffset,
        HighRangeColorReducer_S1,
        HighRangeColorReducer_S2,
        HighRangeColorReducer_Frequency,
        HighRangeColorReducer_UnescapedPixelsFrequency,
        HighRangeColorReducer_UnescapedPixelsReducedColorOffset,
        InfiniteRangeColorReducer_S1,
        InfiniteRangeColorReducer_S2,
        InfiniteRangeColorReducer_Frequency,
        InfiniteRangeColorReducer_UnescapedPixelsFrequency,
        InfiniteRangeColorReducer_UnescapedPixelsReducedColorOffset,
        ReducedColorOffset,
        ColorExtractorS1,
        ColorExtractorS2,
        Position,
        }
    }
