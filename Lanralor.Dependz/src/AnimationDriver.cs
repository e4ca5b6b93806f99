using Got.Libraries;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for an animation script that influences fluon configurations.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class AnimationDriver<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IAnimationDriver
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <inheritdoc/>
        public abstract void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx );

        /// <inheritdoc/>
        public abstract Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x );

        /// <inheritdoc/>
        public virtual void Validate( IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc )
        {
            // Do nothing: Nothing to validate
        }

        /// <inheritdoc/>
        public virtual void InitializeGlobalState( IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc )
        {
            // Do nothing: Script does not hold state.
        }

        /// <inheritdoc/>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => container.ScriptConfiguration;
        /// <inheritdoc/>
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => container.ScriptConfiguration = configuration;
    }
}
