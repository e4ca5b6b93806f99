using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// The pixel's reduced color (the palette coordinate), which color reducer produced it and
    /// whether the pixel was rendered through the reducers at all.
    /// </summary>
    public readonly struct ReducedColorPixelStore
    {
        public readonly ColorDeterminant ReducedColor;
        public readonly AppliedColorReducer AppliedColorReducer;
        public readonly bool IsRendered;
        private readonly bool HasError;

        public ReducedColorPixelStore(ColorDeterminant reducedColor, AppliedColorReducer appliedColorReducer, bool isRendered)
        {
            ReducedColor = reducedColor;
            AppliedColorReducer = appliedColorReducer;
            IsRendered = isRendered;
            HasError = false;
        }

        private ReducedColorPixelStore(bool hasError)
        {
            ReducedColor = new ColorDeterminant();
            AppliedColorReducer = AppliedColorReducer.Low;
            IsRendered = false;
            HasError = hasError;
        }

        public static ReducedColorPixelStore GetWithError() => new ReducedColorPixelStore(true);

        public bool GetHasError() => HasError;
    }
}
