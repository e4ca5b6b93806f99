using Lanralor.Dependz.Color;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a color extractor that represents the color scheme of the fluon. The color scheme maps the MDN determinants onto an artistic color space.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class ColorExtractor<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IColorExtractor
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <inheritdoc/>
        public abstract ExtractedColor Extract( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a );
        /// <inheritdoc/>
        public virtual bool SupportsAffectedSupportColorDeterminant => false;

        /// <inheritdoc/>
        public virtual void Validate( IFluonConfiguration fc, bool affectsSupportColorDeterminant )
        {
            // Do nothing: Nothing to validate
        }

        /// <inheritdoc/>
        public virtual void InitializeGlobalState( IFluonConfiguration fc, bool affectsSupportColorDeterminant )
        {
            // Do nothing: Script does not hold state.
        }

        /// <inheritdoc/>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.ColorExtractorScriptConfiguration;
        /// <inheritdoc/>
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.ColorExtractorScriptConfiguration = configuration;
    }
}
