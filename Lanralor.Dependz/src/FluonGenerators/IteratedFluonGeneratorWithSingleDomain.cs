using Got.Libraries;

namespace Lanralor.Dependz.FluonGenerators
{
    /// <summary>
    /// Provides the base abstract class for a generator that iterates the orbit of the pixel's
    /// domain alone; subclasses give the step (and optionally the initial codomain and carry
    /// state).
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    /// <typeparam name="TCarryState">State that the generator carries from one iteration to the next.</typeparam>
    public abstract class IteratedFluonGeneratorWithSingleDomain<TScriptConfiguration, TCarryState> : IteratedFluonGenerator<TScriptConfiguration, TCarryState>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        public override IGeneratedCodomainContext Compute( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn domain )
        {
            TCarryState carryState = InitializePixelCarryState( fx, fc, px, domain );
            return ComputeOrbit( fx, fc, px, domain, ref carryState );
        }
    }
}
