using Got.Libraries;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Provides the base abstract class for a MDN escaper that steers when a series of MDNs has reached an escape state.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class MdnEscaper<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IMdnEscaper
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// ev is an out parameter, so every implementation must assign it on each path, including
        /// paths that return false. evp is the prior iteration's value.
        /// </summary>
        public abstract bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double evp, int ri, out double ev );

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
        /// Settings are stored in fc.MdnEscaperScriptConfiguration, and setting them overwrites any
        /// earlier escaper text.
        /// </summary>
        protected override string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container ) => fc.MdnEscaperScriptConfiguration;
        protected override void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration ) => fc.MdnEscaperScriptConfiguration = configuration;
    }
}
