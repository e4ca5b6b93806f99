using Got.ExtensionMethods;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    /// <summary>
    /// Animates whichever configuration parameter the thread configuration selects, writing the
    /// progress value to it each frame.
    /// </summary>
    public class TranslateParameter
        : Dependz.AnimationDrivers.TranslateScalar<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        /// <summary>
        /// Rejects an Undefined parameter up front so a bad configuration fails at validation
        /// rather than on the first frame.
        /// </summary>
        public override
        void
        Validate(
            Dependz.IFluonConfiguration fc,
            Dependz.IAnimationSegmentConfiguration asc,
            Dependz.IAnimationThreadConfiguration atc
        )
        {
            if (atc.AnimatedParameter == Dependz.AnimatedConfigurationParameter.Undefined)
            {
                throw
                    new System.InvalidOperationException(
                        "A fluon configuration parameter to animate must be specified."
                    );
            }
        }

        protected override
        void
        SetScalar(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fcFrame,
            Dependz.IAnimationThreadConfiguration atc,
            double progress
        )
        {
            SetConfigurationParameter( fcFrame, atc.AnimatedParameter, progress );
        }

        /// <summary>
        /// Maps each animatable parameter to its configuration field; origin and projector vector
        /// entries use axis indices 0, 1 and 2 for the M1, M2 and M3 suffixes.
        /// </summary>
        protected static
        void
        SetConfigurationParameter(
            Dependz.IFluonConfiguration fc,
            Dependz.AnimatedConfigurationParameter parameterToSet,
            double progress
        )
        {
            switch ( parameterToSet )
            {
                // Repeated here because this static method can be called without Validate having
                // run first.
                case Dependz.AnimatedConfigurationParameter.Undefined:
                    throw
                        new System.InvalidOperationException(
                            "A fluon configuration parameter to animate must be specified."
                        );
                // DomainOriginM1, M2 and M3 address axes 0, 1 and 2 of the domain origin.
                case Dependz.AnimatedConfigurationParameter.DomainOriginM1:
                    fc.DomainOrigin.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainOriginM2:
                    fc.DomainOrigin.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainOriginM3:
                    fc.DomainOrigin.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorS1:
                    fc.DomainProjectorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorS2:
                    fc.DomainProjectorS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM1M1:
                    fc.DomainProjectorM1.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM1M2:
                    fc.DomainProjectorM1.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM1M3:
                    fc.DomainProjectorM1.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM2M1:
                    fc.DomainProjectorM2.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM2M2:
                    fc.DomainProjectorM2.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM2M3:
                    fc.DomainProjectorM2.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorS1:
                    fc.FluonGeneratorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorS2:
                    fc.FluonGeneratorS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM1M1:
                    fc.FluonGeneratorM1.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM1M2:
                    fc.FluonGeneratorM1.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM1M3:
                    fc.FluonGeneratorM1.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM2M1:
                    fc.FluonGeneratorM2.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM2M2:
                    fc.FluonGeneratorM2.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM2M3:
                    fc.FluonGeneratorM2.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnEscaperS1:
                    fc.MdnEscaperS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnEscaperS2:
                    fc.MdnEscaperS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.EscapeThreshold:
                    fc.EscapeThreshold = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnReducerS1:
                    fc.MdnReducerS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnReducerS2:
                    fc.MdnReducerS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnPerturbatorS1:
                    fc.MdnPerturbatorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnPerturbatorS2:
                    fc.MdnPerturbatorS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedMdnInnerScale:
                    fc.ReducedMdnInnerScale = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedMdnInnerOffset:
                    fc.ReducedMdnInnerOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedMdnMiddleScale:
                    fc.ReducedMdnMiddleScale = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedMdnMiddleOffset:
                    fc.ReducedMdnMiddleOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedMdnOuterScale:
                    fc.ReducedMdnOuterScale = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedMdnOuterOffset:
                    fc.ReducedMdnOuterOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ScalarReducerS1:
                    fc.ScalarReducerS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ScalarReducerS2:
                    fc.ScalarReducerS2 = progress;
                    break;
                // The three colour reducers share one set of fields; each case writes into the
                // sub-configuration for its range.
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducerS1:
                    fc.LowRangeColorReducer.S1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducerS2:
                    fc.LowRangeColorReducer.S2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducerFrequency:
                    fc.LowRangeColorReducer.Frequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducerUnescapedPixelsFrequency:
                    fc.LowRangeColorReducer.UnescapedPixelsFrequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducerUnescapedPixelsReducedColorOffset:
                    fc.LowRangeColorReducer.UnescapedPixelsReducedColorOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducerS1:
                    fc.HighRangeColorReducer.S1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducerS2:
                    fc.HighRangeColorReducer.S2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducerFrequency:
                    fc.HighRangeColorReducer.Frequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducerUnescapedPixelsFrequency:
                    fc.HighRangeColorReducer.UnescapedPixelsFrequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducerUnescapedPixelsReducedColorOffset:
                    fc.HighRangeColorReducer.UnescapedPixelsReducedColorOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducerS1:
                    fc.InfiniteRangeColorReducer.S1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducerS2:
                    fc.InfiniteRangeColorReducer.S2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducerFrequency:
                    fc.InfiniteRangeColorReducer.Frequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducerUnescapedPixelsFrequency:
                    fc.InfiniteRangeColorReducer.UnescapedPixelsFrequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducerUnescapedPixelsReducedColorOffset:
                    fc.InfiniteRangeColorReducer.UnescapedPixelsReducedColorOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ReducedColorOffset:
                    fc.ReducedColorOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ColorExtractorS1:
                    fc.ColorExtractorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ColorExtractorS2:
                    fc.ColorExtractorS2 = progress;
                    break;
                // Any enum value added later without a case here throws instead of being silently
                // ignored.
                default:
                    throw
                        new System.InvalidOperationException(
                            $"Unhandled fluon configuration parameter to animate \"{parameterToSet}\"."
                        );
            }
        }
    }
}
