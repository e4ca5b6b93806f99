using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// What the generation pass keeps for one pixel: its stratum point, the reduced MDN, whether
    /// the codomain escaped and how many iterations ran. The default value stands for a pixel that
    /// was not computed.
    /// </summary>
    public readonly struct ReducedMdnPixelStore
    {
        public readonly double StratumX;
        public readonly double StratumY;
        public readonly ColorDeterminant ReducedMdn;
        public readonly bool HasEscaped;
        public readonly int RealizedIterations;
        private readonly bool HasError;

        public ReducedMdnPixelStore(double stratumX, double stratumY, ColorDeterminant reducedMdn, bool hasEscaped, int realizedIterations)
        {
            StratumX = stratumX;
            StratumY = stratumY;
            ReducedMdn = reducedMdn;
            HasEscaped = hasEscaped;
            RealizedIterations = realizedIterations;
            HasError = false;
        }

        private ReducedMdnPixelStore(bool hasError)
        {
            StratumX = 0.0;
            StratumY = 0.0;
            ReducedMdn = new ColorDeterminant();
            HasEscaped = false;
            RealizedIterations = 0;
            HasError = hasError;
        }

        public static ReducedMdnPixelStore GetWithError() => new ReducedMdnPixelStore(true);

        public bool GetHasError() => HasError;
    }
}
