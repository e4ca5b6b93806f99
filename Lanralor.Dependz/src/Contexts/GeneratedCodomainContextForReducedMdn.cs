using Got.Libraries;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz.Contexts
{
    /// <summary>
    /// What a generator hands on for one pixel: its domain, the reduced value, the iterations
    /// realized and whether the orbit escaped.
    /// </summary>
    public class GeneratedCodomainContextForReducedMdn : IGeneratedCodomainContext
    {
        public Mdn Domain { get; }

        public ColorDeterminant ReducedMdn { get; }

        public int RealizedIterations { get; }

        public bool HasEscaped { get; }

        public GeneratedCodomainContextForReducedMdn( Mdn domain, ColorDeterminant reducedMdn, int realizedIterations, bool hasEscaped )
        {
            Domain = domain;
            ReducedMdn = reducedMdn;
            RealizedIterations = realizedIterations;
            HasEscaped = hasEscaped;
        }

        /// <summary>
        /// The pixel is in error when its reduced value is NaN or infinite.
        /// </summary>
        public bool GetHasError() => ReducedMdn.HasError();
    }
}
