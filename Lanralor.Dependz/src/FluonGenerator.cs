using Got.Libraries;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a fluon generator that generates fluons.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class FluonGenerator<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IFluonGenerator
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// False by default; generators that invoke the domain projector override this to return
        /// true.
        /// </summary>
        public virtual bool            CallsDomainProjector => false;

        public abstract IGeneratedCodomainContext Compute( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn domain );

        public virtual void Validate( IFluonConfiguration fc )
        {
            // Do nothing: Nothing to validate
        }

        public virtual void InitializeGlobalState( IFluonConfiguration fc )
        {
            // Do nothing: Script does not hold state.
        }

        public virtual void InitializeFrameState( IFluonConfiguration fc )
        {
            // Do nothing: Script does not hold any frame state.
        }

        /// <summary>
        /// There is one text slot per fluon configuration. All generator settings share
        /// fc.FluonGeneratorScriptConfiguration, and writing replaces the previous text.
        /// </summary>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.FluonGeneratorScriptConfiguration;
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.FluonGeneratorScriptConfiguration = configuration;
    }
}
