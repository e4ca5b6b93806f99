/*
 * Converts one color channel value between its encoded form and linear light, choosing the curve
 * from the color space name. Srgb and DciP3 share one piecewise curve, Argb uses a pure power, and
 * Rec2020 has its own piecewise curve. Every curve works on the magnitude and puts the sign back,
 * so a negative value maps to the mirror image of its positive counterpart.
 */
using System;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions
{
  public static class GammaConverter
  {
    /// <summary>
    /// Any color space name not listed throws ArgumentOutOfRangeException. FromLinear dispatches
    /// the same way, so the paired curves stay inverses of each other.
    /// </summary>
    public static double ToLinear( double x, ColorSpaceName colorSpaceName )
    {
      switch ( colorSpaceName )
      {
        case ColorSpaceName.Srgb:
        case ColorSpaceName.DciP3:
          return ToLinearSrgb( x );
        case ColorSpaceName.Argb:
          return ToLinearArgb( x );
        case ColorSpaceName.Rec2020:
          return ToLinearRec2020( x );

        default:
          throw new ArgumentOutOfRangeException( nameof(colorSpaceName) );
      }
    }
    public static double FromLinear( double x, ColorSpaceName colorSpaceName )
    {
      switch ( colorSpaceName )
      {
        case ColorSpaceName.Srgb:
        case ColorSpaceName.DciP3:
          return FromLinearSrgb( x );
        case ColorSpaceName.Argb:
          return FromLinearArgb( x );
        case ColorSpaceName.Rec2020:
          return FromLinearRec2020( x );

        default:
          throw new ArgumentOutOfRangeException( nameof( colorSpaceName ) );
      }
    }

    private static double ToLinearSrgb( double x )
    {
      // Math.Sign of zero is 0, so 0 maps to 0, and a NaN input makes Math.Sign throw
      // ArithmeticException. Example: -0.5 gives -((0.555 / 1.055)^2.4) ≈ -0.214.
      int sign = Math.Sign( x );
      x = Math.Abs( x );
      return sign * ( x > 0.04045
      ? Math.Pow( ( x + 0.055 ) / 1.055, 2.4 )
      : x / 12.92 );
    }
    private static double FromLinearSrgb( double x )
    {
      int sign = Math.Sign( x );
      x = Math.Abs( x );
      return sign * ( x > 0.0031308
      ? 1.055 * Math.Pow( x, 1 / 2.4 ) - 0.055
      : 12.92 * x );
    }

    private static double ToLinearArgb( double x )
    {
      int sign = Math.Sign( x );
      x = Math.Abs( x );
      return sign * Math.Pow( x, 2.19921875 );
    }
    private static double FromLinearArgb( double x )
    {
      int sign = Math.Sign( x );
      x = Math.Abs( x );
      return sign * Math.Pow( x, 1 / 2.19921875 );
    }

    private static double ToLinearRec2020( double x )
    {
      int sign = Math.Sign( x );
      x = Math.Abs( x );
      // The switch point 0.08124… is 4.5 times the 0.01805… used in FromLinearRec2020, and 2.2222…
      // is 1/0.45, so the two functions invert each other.
      return sign * ( x < 0.08124285829863151
        ? x / 4.5
        : Math.Pow( ( x + 1.09929682680944 - 1 ) / 1.09929682680944, 2.2222222222222222 ) );
    }
    private static double FromLinearRec2020( double x )
    {
      int sign = Math.Sign( x );
      x = Math.Abs( x );
      return sign * ( x < 0.018053968510807
        ? 4.5 * x
        : 1.09929682680944 * Math.Pow( x, 0.45 ) - 0.09929682680944008 );
    }
  }
}
