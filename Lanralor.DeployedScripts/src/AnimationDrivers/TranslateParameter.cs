/*
 * Validate rejects a missing parameter choice, and SetScalar hands the progress value it receives,
 * together with the parameter the thread configuration selects, to SetConfigurationParameter. That
 * static method is the only place that maps the enum to a field, and it writes the value into
 * exactly that one field of the given configuration. Every path through SetConfigurationParameter
 * either writes one field or throws. Scalar parameters are assigned directly, and vector
 * parameters are written one axis at a time.
 */
using Got.Libraries;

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
        /// Rejects a None parameter up front so a bad configuration fails at validation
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
            // Only the parameter choice is checked. This override places no limits on
            // TargetValueBeginning or TargetValueEnd, so zero, negative or equal endpoints are
            // accepted and reach the chosen field unchanged.
            if (atc.AnimatedParameter == Dependz.AnimatedConfigurationParameter.None)
            {
                // The same message is thrown by the None case in SetConfigurationParameter, so a
                // missing parameter reads the same whichever path reports it.
                throw
                    new System.InvalidOperationException(
                        "A fluon configuration parameter to animate must be specified."
                    );
            }
        }

        /// <summary>
        /// The progress value arrives already computed, and the write goes only into fcFrame, the
        /// configuration passed in for the frame.
        /// </summary>
        protected override
        void
        SetScalar(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fcFrame,
            Dependz.IAnimationThreadConfiguration atc,
            double progress
        )
        {
            // atc.AnimatedParameter is read on every call, so the target is whatever the thread
            // configuration holds at that moment. Example: with DomainProjectorS1 selected and
            // progress 0.5, fcFrame.DomainProjectorS1 becomes 0.5.
            SetConfigurationParameter( fcFrame, atc.AnimatedParameter, progress );
        }

        /// <summary>
        /// Maps each animatable parameter to its configuration field; origin and projector vector
        /// entries use axis indices 0, 1 and 2 for the _X, _Y and _Z suffixes.
        /// </summary>
        protected static
        void
        SetConfigurationParameter(
            Dependz.IFluonConfiguration fc,
            Dependz.AnimatedConfigurationParameter parameterToSet,
            double progress
        )
        {
            // The value is stored exactly as given, with no clamping, scaling or conversion. A new
            // enum member needs its own case below, or it falls through to the default and throws.
            switch ( parameterToSet )
            {
                // Repeated here because this static method can be called without Validate having
                // run first.
                case Dependz.AnimatedConfigurationParameter.None:
                    // Together with the default case, this means the method never returns without
                    // having written a field.
                    throw
                        new System.InvalidOperationException(
                            "A fluon configuration parameter to animate must be specified."
                        );
                // DomainOrigin_X, _Y and _Z address axes 0, 1 and 2 of the domain origin.
                case Dependz.AnimatedConfigurationParameter.DomainOrigin_X:
                    // Vector parameters are written through SetOnAxis on the existing vector
                    // object rather than by assigning a new vector, so only the chosen axis index
                    // appears in the call. Example: DomainOrigin_Z with progress 3 becomes
                    // SetOnAxis( 2, 3 ).
                    fc.DomainOrigin.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainOrigin_Y:
                    fc.DomainOrigin.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainOrigin_Z:
                    fc.DomainOrigin.SetOnAxis( 2, progress );
                    break;
                // The scalar S1 and S2 parameters are plain property assignments, and the progress
                // value replaces whatever the frame configuration held before.
                case Dependz.AnimatedConfigurationParameter.DomainProjectorS1:
                    fc.DomainProjectorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorS2:
                    fc.DomainProjectorS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM1_X:
                    fc.DomainProjectorM1.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM1_Y:
                    fc.DomainProjectorM1.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM1_Z:
                    fc.DomainProjectorM1.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM2_X:
                    fc.DomainProjectorM2.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM2_Y:
                    fc.DomainProjectorM2.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.DomainProjectorM2_Z:
                    fc.DomainProjectorM2.SetOnAxis( 2, progress );
                    break;
                // The generator's S1, S2, M1 and M2 follow the same pattern as the domain
                // projector cases above: direct assignment for S1 and S2, and axis 0, 1 or 2 for
                // the M1 and M2 components.
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorS1:
                    fc.FluonGeneratorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorS2:
                    fc.FluonGeneratorS2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM1_X:
                    fc.FluonGeneratorM1.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM1_Y:
                    fc.FluonGeneratorM1.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM1_Z:
                    fc.FluonGeneratorM1.SetOnAxis( 2, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM2_X:
                    fc.FluonGeneratorM2.SetOnAxis( 0, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM2_Y:
                    fc.FluonGeneratorM2.SetOnAxis( 1, progress );
                    break;
                case Dependz.AnimatedConfigurationParameter.FluonGeneratorM2_Z:
                    fc.FluonGeneratorM2.SetOnAxis( 2, progress );
                    break;
                // The escaper, reducer and perturbator S1 and S2 fields are independent, so
                // animating one leaves its partner at its configured value.
                case Dependz.AnimatedConfigurationParameter.MdnEscaperS1:
                    fc.MdnEscaperS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.MdnEscaperS2:
                    fc.MdnEscaperS2 = progress;
                    break;
                // EscapeThreshold takes the raw progress value, and this driver sets no lower
                // bound on it.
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
                // The inner, middle and outer scale and offset fields are six separate fields, so
                // animating a scale does not move its paired offset.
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
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducer_S1:
                    // Each colour reducer case writes into the range's own sub-configuration
                    // object, so a low-range change leaves the high and infinite ranges as
                    // configured.
                    fc.LowRangeColorReducer.S1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducer_S2:
                    fc.LowRangeColorReducer.S2 = progress;
                    break;
                // This case writes the same Frequency field that RangeColorReducerRealFrequency
                // subclasses write. It does so without that class's rule that both endpoints be
                // positive and differ by more than the equality precision.
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducer_Frequency:
                    fc.LowRangeColorReducer.Frequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducer_UnescapedPixelsFrequency:
                    // The unescaped-pixel frequency and offset are separate from Frequency, so
                    // animating one does not change the other.
                    fc.LowRangeColorReducer.UnescapedPixelsFrequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.LowRangeColorReducer_UnescapedPixelsReducedColorOffset:
                    fc.LowRangeColorReducer.UnescapedPixelsReducedColorOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducer_S1:
                    fc.HighRangeColorReducer.S1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducer_S2:
                    fc.HighRangeColorReducer.S2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducer_Frequency:
                    fc.HighRangeColorReducer.Frequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducer_UnescapedPixelsFrequency:
                    fc.HighRangeColorReducer.UnescapedPixelsFrequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.HighRangeColorReducer_UnescapedPixelsReducedColorOffset:
                    fc.HighRangeColorReducer.UnescapedPixelsReducedColorOffset = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducer_S1:
                    fc.InfiniteRangeColorReducer.S1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducer_S2:
                    fc.InfiniteRangeColorReducer.S2 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducer_Frequency:
                    fc.InfiniteRangeColorReducer.Frequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducer_UnescapedPixelsFrequency:
                    fc.InfiniteRangeColorReducer.UnescapedPixelsFrequency = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.InfiniteRangeColorReducer_UnescapedPixelsReducedColorOffset:
                    fc.InfiniteRangeColorReducer.UnescapedPixelsReducedColorOffset = progress;
                    break;
                // This is the top-level ReducedColorOffset, separate from each colour reducer's
                // own UnescapedPixelsReducedColorOffset above.
                case Dependz.AnimatedConfigurationParameter.ReducedColorOffset:
                    fc.ReducedColorOffset = progress;
                    break;
                // ColorExtractorS1 and S2 are the last scalar parameters handled, and they are
                // assigned directly like the others.
                case Dependz.AnimatedConfigurationParameter.ColorExtractorS1:
                    fc.ColorExtractorS1 = progress;
                    break;
                case Dependz.AnimatedConfigurationParameter.ColorExtractorS2:
                    fc.ColorExtractorS2 = progress;
                    break;
                // Any enum value added later without a case here throws instead of being silently
                // ignored.
                default:
                    // The interpolated message shows the enum value. A value outside the defined
                    // members, for example one cast from an integer, appears as its number,
                    // because enum ToString falls back to the numeric value.
                    throw
                        new System.InvalidOperationException(
                            $"Unhandled fluon configuration parameter to animate \"{parameterToSet}\"."
                        );
            }
        }
    }
}
