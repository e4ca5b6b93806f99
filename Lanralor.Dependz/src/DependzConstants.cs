using ColorManagement.ColorModels;




namespace Lanralor.Dependz
    {
    /// <summary>
    /// Shared constants for color code.
    /// </summary>
    public static class DependzConstants
        {
        /// <summary>
        /// The default ColorSpaceName member is used as the color space.
        /// </summary>
        public const ColorSpaceName ColorSpace = default;

        /// <summary>
        /// The precision (i.e., degree of nearness necessary to determine that two values are equal)
        /// that is good enough to avoid divergence. The MathLib class provides the utilities to
        /// calculate equality within such precision.
        /// </summary>
        public const double EqualityPrecisionThatAvoidsConvergence = 1e-14;
        }
    }
