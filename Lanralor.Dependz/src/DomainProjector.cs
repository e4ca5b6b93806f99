using Got.Libraries;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a domain projector that changes the way domain coordinates are computed.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class DomainProjector<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IDomainProjector
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <inheritdoc/>
        public abstract Mdn Project( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x );

        /// <inheritdoc/>
        public virtual void Validate( IFluonConfiguration fc )
        {
            // Do nothing: Nothing to validate
        }

        /// <inheritdoc/>
        public virtual void InitializeGlobalState( IFluonConfiguration fc )
        {
            // Do nothing: Script does not hold state.
        }

        /// <inheritdoc/>
        public virtual void InitializeFrameState( IFluonConfiguration fc )
        {
            // Do nothing: Script does not hold any frame state.
        }

        /// <inheritdoc/>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.DomainProjectorScriptConfiguration;
        /// <inheritdoc/>
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.DomainProjectorScriptConfiguration = configuration;
    }
}
