using Lanralor.Dependz.Color;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a scalar reducer that transforms a color determinant into a single unitary scalar.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class ScalarReducer<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IScalarReducer
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Stays false unless a subclass overrides it.
        /// </summary>
        public virtual bool AffectsSupportColorDeterminant => false;

        /// <summary>
        /// Returns a ColorDeterminant rather than a double, so the single unitary scalar is carried
        /// inside a determinant.
        /// </summary>
        public abstract ColorDeterminant Reduce( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a );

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
        /// Stored in fc.ScalarReducerScriptConfiguration; setting it replaces the earlier text.
        /// </summary>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.ScalarReducerScriptConfiguration;
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.ScalarReducerScriptConfiguration = configuration;
    }
}
