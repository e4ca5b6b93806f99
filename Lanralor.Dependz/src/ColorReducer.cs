using System;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a color reducer that transforms a color determinant into a unitary scalar coordinate that can be used in a color palette.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class ColorReducer<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IColorReducer
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Tells callers whether ReduceToUnitary may be given an x greater than 1.
        /// </summary>
        public abstract bool   SupportsSupraunitaryInputValues { get; }

        /// <summary>
        /// The result is meant to be a unitary scalar that a palette can use as its coordinate.
        /// </summary>
        public abstract double ReduceToUnitary( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, IColorReducerConfiguration crp, double x );
        public virtual bool AffectsSupportColorDeterminant => false;

        public virtual void Validate( IFluonConfiguration fc, IColorReducerConfiguration crp )
        {
            // Do nothing: Nothing to validate
        }

        public virtual void InitializeGlobalState( IFluonConfiguration fc, IColorReducerConfiguration crp )
        {
            // Do nothing: Script does not hold state.
        }

        public virtual void InitializeFrameState( IFluonConfiguration fc, IColorReducerConfiguration crp )
        {
            // Do nothing: Script does not hold any frame state.
        }

        /// <summary>
        /// Settings live in the reducer's own container, not on the fluon configuration, so several
        /// reducers can each keep separate JSON text.
        /// </summary>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => container.ScriptConfiguration;
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => container.ScriptConfiguration = configuration;
    }
}
