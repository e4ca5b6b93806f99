using Got.Libraries;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Contexts;

namespace Lanralor.Dependz.FluonGenerators
{
    /// <summary>
    /// The iteration loop shared by the single-domain and multi-domain iterated generators.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    /// <typeparam name="TCarryState">State that a generator carries from one iteration to the next for one domain.</typeparam>
    public abstract class IteratedFluonGenerator<TScriptConfiguration, TCarryState> : FluonGenerator<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// The codomain before the first iteration; the domain itself unless overridden.
        /// </summary>
        protected virtual Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x ) => x;

        /// <summary>
        /// The carry state before the first iteration of a domain; default unless overridden.
        /// </summary>
        protected virtual TCarryState InitializePixelCarryState( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x ) => default;

        /// <summary>
        /// One step of the orbit: returns the next codomain from the domain x and the current
        /// codomain y.
        /// </summary>
        protected abstract Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref TCarryState carryState );

        /// <summary>
        /// Iterates the orbit of the domain x until it escapes or MaximumIterations steps are done.
        /// After each step the context's escaper (when there is one) gives the escape value ev and
        /// may end the orbit, and so may the reducer; then the reducer and the perturbator (when
        /// there is one) accumulate. At the end the reducer, then the perturbator, reduce the
        /// accumulated value. The initial codomain is tested for escape only when
        /// AlsoApplyMdnEscaperOnInitialCodomain is set, and it is never accumulated.
        /// </summary>
        protected GeneratedCodomainContextForMdn ComputeOrbit( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, ref TCarryState carryState )
        {
            IMdnReducer reducer = fx.MdnReducer;
            IMdnPerturbator perturbator = fx.MdnPerturbator;
            int maximumIterations = fc.MaximumIterations;

            Mdn y = InitializeCodomain( fx, fc, px, x );
            Mdn yp = y;
            double ev = 0;
            double evp = 0;
            int ri = 0;
            ColorDeterminant a = reducer.GetInitialAccumulatedReducedMdn();

            bool hasEscaped = fc.AlsoApplyMdnEscaperOnInitialCodomain && HasEscaped( fx, fc, px, x, y, yp, ref ev, ref evp, ri );

            while( !hasEscaped && ri < maximumIterations )
            {
                yp = y;
                y = ProcessCodomainIteration( fx, fc, px, x, y, ref carryState );
                ri++;

                hasEscaped = HasEscaped( fx, fc, px, x, y, yp, ref ev, ref evp, ri );

                a = reducer.Accumulate( fx, fc, px, x, y, yp, ev, evp, a, ri );

                if( perturbator != null )
                    a = perturbator.Accumulate( fx, fc, px, x, y, yp, ev, evp, a, ri );
            }

            a = reducer.Reduce( fx, fc, px, x, y, yp, ev, evp, a, ri, hasEscaped );

            if( perturbator != null )
                a = perturbator.Reduce( fx, fc, px, x, y, yp, ev, evp, a, ri, hasEscaped );

            return new GeneratedCodomainContextForMdn( x, a, ri, hasEscaped, y, yp, ev, evp );
        }

        /// <summary>
        /// The previous escape value moves to evp; without an escaper ev stays as it was. The
        /// reducer is asked too, so it can end an orbit whose escape value stops changing.
        /// </summary>
        private static bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, ref double ev, ref double evp, int ri )
        {
            evp = ev;
            bool hasEscaped = fx.MdnEscaper != null && fx.MdnEscaper.HasEscaped( fx, fc, px, x, y, yp, evp, ri, out ev );

            return hasEscaped || fx.MdnReducer.HasEscaped( fx, fc, px, x, y, yp, ev, evp, ri );
        }
    }
}
