using Got.Libraries;
using Lanralor.Dependz.Contexts;

namespace Lanralor.Dependz.FluonGenerators
{
    /// <summary>
    /// Provides the base abstract class for a generator that iterates the orbits of several domains
    /// derived from the pixel's domain (for instance neighbouring points) and combines their
    /// results into one context.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    /// <typeparam name="TCarryState">State that the generator carries from one iteration to the next.</typeparam>
    public abstract class IteratedFluonGeneratorWithMultiDomain<TScriptConfiguration, TCarryState> : IteratedFluonGenerator<TScriptConfiguration, TCarryState>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// The domains to iterate, in the order their contexts are handed to
        /// GetGeneratedCodomainContext.
        /// </summary>
        protected abstract Mdn[] ProvideDomains( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x );

        /// <summary>
        /// Combines the orbit contexts of the provided domains, index for index, into the pixel's
        /// context.
        /// </summary>
        protected abstract IGeneratedCodomainContext GetGeneratedCodomainContext( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, TCarryState carryState, GeneratedCodomainContextForMdn[] generationContexts );

        /// <summary>
        /// Each domain gets its own carry state; the one of the first domain is handed on.
        /// </summary>
        public override IGeneratedCodomainContext Compute( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn domain )
        {
            Mdn[] domains = ProvideDomains( fx, fc, px, domain );
            var generationContexts = new GeneratedCodomainContextForMdn[ domains.Length ];
            TCarryState firstCarryState = default;

            for( int i = 0; i < domains.Length; i++ )
            {
                TCarryState carryState = InitializePixelCarryState( fx, fc, px, domains[ i ] );
                generationContexts[ i ] = ComputeOrbit( fx, fc, px, domains[ i ], ref carryState );

                if( i == 0 )
                    firstCarryState = carryState;
            }

            return GetGeneratedCodomainContext( fx, fc, px, domain, firstCarryState, generationContexts );
        }
    }
}
