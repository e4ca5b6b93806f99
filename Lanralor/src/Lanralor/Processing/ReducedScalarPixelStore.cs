using Lanralor.Dependz;
using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// The pixel's reduced scalar after the scalar reducer, with the escape state carried over
    /// from the generation pass.
    /// </summary>
    public readonly struct ReducedScalarPixelStore
    {
        public readonly ColorDeterminant ReducedScalar;
        public readonly bool HasEscaped;
        private readonly bool HasError;

        public ReducedScalarPixelStore(ColorDeterminant reducedScalar, bool hasEscaped)
        {
            ReducedScalar = reducedScalar;
            HasEscaped = hasEscaped;
            HasError = false;
        }

        private ReducedScalarPixelStore(bool hasError)
        {
            ReducedScalar = new ColorDeterminant();
            HasEscaped = false;
            HasError = hasError;
        }

        public static ReducedScalarPixelStore GetWithError() => new ReducedScalarPixelStore(true);

        public bool GetHasError() => HasError;

        /// <summary>
        /// A pixel with an error is never rendered through the color reducers; an unescaped pixel
        /// is rendered only in the normal render mode, the other modes give it a fixed color.
        /// </summary>
        public bool GetMayRenderPixel(IFluonConfiguration fluonConfiguration)
        {
            if (HasError)
            {
                return false;
            }

            return HasEscaped || fluonConfiguration.UnescapedPixelRenderMode == UnescapedPixelRenderMode.Normal;
        }
    }
}
