using Lanralor.Dependz.Color;
using Got.Libraries;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a MDN perturbator that accumulates a color determinant from an MDN iterator and optionally reduces it to a scalar.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class MdnPerturbator<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IMdnPerturbator
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Accumulate must be implemented, while Reduce has a pass-through default.
        /// </summary>
        public abstract ColorDeterminant Accumulate( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri );

        public virtual void   Validate( IFluonConfiguration fc )
        {
            // Do nothing: Nothing to validate
        }

        public virtual void   InitializeGlobalState( IFluonConfiguration fc )
        {
            // Do nothing: Script does not hold state.
        }

        public virtual void   InitializeFrameState( IFluonConfiguration fc )
        {
            // Do nothing: Script does not hold any frame state.
        }

        /// <summary>
        /// Returns the determinant unchanged, so a perturbator that only accumulates needs no
        /// Reduce override. hasEscaped is ignored here.
        /// </summary>
        public virtual ColorDeterminant Reduce( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped ) => a;

        /// <summary>
        /// Kept in fc.MdnPerturbatorScriptConfiguration, apart from the reducer's text, so a
        /// perturbator and a reducer hold independent settings.
        /// </summary>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.MdnPerturbatorScriptConfiguration;
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.MdnPerturbatorScriptConfiguration = configuration;
    }
}
