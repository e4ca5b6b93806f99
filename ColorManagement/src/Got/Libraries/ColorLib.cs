/*
 * Converts 8-bit and 16-bit RGB channel values to unitary doubles in [0, 1] and back. The reverse
 * direction clamps and rounds half away from zero through MathLib.ScaleUnitaryToInt, so 0.5
 * becomes 128 in 8 bits.
 */
using System;
using System.Runtime.CompilerServices;

namespace Got.Libraries
{
  public static class ColorLib
  {
    public const byte Rgb8BitsMax = 255;
    public const UInt16 Rgb16BitsMax = 65535;

    /* -----
       Misc. generic methods.
       ----- */

    public static double Rgb8BitsToScalar(byte channel)
    {
      return (double)channel / Rgb8BitsMax;
    }
    public static byte ScalarToRgb8Bits(double scalar)
    {
      return (byte)MathLib.ScaleUnitaryToInt(scalar, Rgb8BitsMax);
    }
    public static double Rgb16BitsToScalar(UInt16 channel)
    {
      return (double)channel / Rgb16BitsMax;
    }
    public static UInt16 ScalarToRgb16Bits(double scalar)
    {
      return (UInt16)MathLib.ScaleUnitaryToInt(scalar, Rgb16BitsMax);
    }

  }
}
