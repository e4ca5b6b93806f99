using Lanralor.Dependz.Color;
using Got.Libraries;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a MDN reducer that accumulates a color determinant from an MDN iterator.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class MdnReducer<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IMdnReducer
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Stays false unless a subclass overrides it.
        /// </summary>
        public virtual bool AffectsSupportColorDeterminant => false;

        public abstract ColorDeterminant Reduce( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped );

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
        /// The starting determinant is default(ColorDeterminant) unless overridden.
        /// </summary>
        public virtual ColorDeterminant GetInitialAccumulatedReducedMdn() => default;
        /// <summary>
        /// Returns false for every input unless overridden, so by default a reducer reports no
        /// escape of its own.
        /// </summary>
        public virtual bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, int ri ) => false;
        /// <summary>
        /// Returns a unchanged on every iteration unless a subclass overrides it.
        /// </summary>
        public virtual ColorDeterminant Accumulate( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri ) => a;

        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.MdnReducerScriptConfiguration;
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.MdnReducerScriptConfiguration = configuration;
    }
}
