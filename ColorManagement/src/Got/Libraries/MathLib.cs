/*
 * Static scalar helpers, most of them extension methods on double or int, for clamping, tolerant
 * comparison, range scaling and curve shaping. Many functions come in pairs: an A suffix works on
 * the absolute value, and an S suffix reapplies the sign of the input, through a NegativeMode
 * switch. Tolerant comparisons build on IsEqualWithinEps, which mixes an absolute and a relative
 * test. The validators and range scalers build on those comparisons and on Limit. The only shared
 * state is one Random instance used by Random and RandomInt, and ColorLib's channel conversion
 * goes through ScaleUnitaryToInt.
 */
using System; 
using System.ComponentModel;

namespace Got.Libraries
{
  public static class MathLib
  {
    /// <summary>
    /// Ceiling of the base-10 logarithm of double.Epsilon, the smallest positive subnormal double,
    /// which works out to -323.
    /// </summary>
    public static readonly int EpsilonPow = (int)Math.Ceiling(Math.Log10(Double.Epsilon));
    /// <summary>
    /// Default tolerance of IsEqualWithinEps, used both as an absolute and as a relative bound;
    /// IsEqualWithinEps rejects any precision below EqualityPrecisionMin or above 1.
    /// </summary>
    public const double EqualityPrecision = 1e-12;
    public const double EqualityPrecisionMin = 1e-16;

    /// <summary>
    /// Absolute tolerance for IsRoughlyEqualTo and IsRoughlyZero, which, unlike IsEqualWithinEps,
    /// ignore magnitude.
    /// </summary>
    public const double RoughlyEqualToPrecision = 0.0001;
    public const double JustUnderOne = 0.999999999999;

    /* -----
       Mathematical constants.
       ----- */

    public const double Pi1_2 = Math.PI / 2d;
    public const double Pi1_4 = Math.PI / 4d;
    public const double Pi = Math.PI;
    public const double Pi3_2 = 3d * Math.PI / 2d;
    public const double Pi2 = 2d * Math.PI;


    /// <summary>
    /// Shared generator for Random and RandomInt, created once when the class is initialized.
    /// </summary>
    static readonly Random Rng = new Random();


    /* -----
       Math method extensions.
       ----- */

    public static double Abs(this double x)
    {
      return Math.Abs(x);
    }
    public static int Abs(this int x)
    {
      return Math.Abs(x);
    }
    public static double Acos(this double x)
    {
      return Math.Acos(x);
    }
    public static double Asin(this double x)
    {
      return Math.Asin(x);
    }
    public static double Atan(this double x)
    {
      return Math.Atan(x);
    }
    public static double Atan2(this double x1, double x2)
    {
      return Math.Atan2(x1, x2);
    }
    /// <summary>
    /// Maps an enum choice to the matching helper: names ending in A take the absolute value first,
    /// and names ending in S restore the input's sign. Unlisted values throw.
    /// </summary>
    public static double ApplyTransferFunction(this double x, TransferFunction transferFunction)
    {
      double result;

      switch (transferFunction)
      {
        case TransferFunction.Unchanged:
        {
          result = x;
          break;
        }
        case TransferFunction.Abs:
        {
          result = x.Abs();
          break;
        }
        case TransferFunction.Invert:
        {
          // Double division does not throw, so an input of 0 gives an infinity here rather than an
          // exception.
          result = 1d / x;
          break;
        }
        case TransferFunction.PhiAlways1:
        {
          result = x.PhiAlways(1d, false);
          break;
        }
        case TransferFunction.PhiOutside1:
        {
          result = x.PhiOutside(1d, false);
          break;
        }
        case TransferFunction.Acos:
        {
          result = Math.Acos(x);
          break;
        }
        case TransferFunction.Asin:
        {
          result = Math.Asin(x);
          break;
        }
        case TransferFunction.Atan:
        {
          result = Math.Atan(x);
          break;
        }
        case TransferFunction.AcosU:
        {
          // Dividing by pi rescales the angle, so AcosU lands in [0, 1] and AsinU in [-0.5, 0.5];
          // AtanU divides by pi/2 to land in (-1, 1).
          result = Math.Acos(x) / Pi;
          break;
        }
        case TransferFunction.AsinU:
        {
          result = Math.Asin(x) / Pi;
          break;
        }
        case TransferFunction.AtanU:
        {
          result = Math.Atan(x) / Pi1_2;
          break;
        }
        case TransferFunction.Cos:
        {
          result = Math.Cos(x);
          break;
        }
        case TransferFunction.Sin:
        {
          result = Math.Sin(x);
          break;
        }
        case TransferFunction.Tan:
        {
          result = Math.Tan(x);
          break;
        }
        case TransferFunction.Exp:
        {
          result = Math.Exp(x);
          break;
        }
        case TransferFunction.LnA:
        {
          result = x.LnA();
          break;
        }
        case TransferFunction.LnS:
        {
          result = x.LnS();
          break;
        }
        case TransferFunction.LnLnA:
        {
          result = x.LnA().LnA();
          break;
        }
        case TransferFunction.LnLnS:
        {
          result = x.LnS().LnS();
          break;
        }
        case TransferFunction.LnLnLnA:
        {
          result = x.LnA().LnA().LnA();
          break;
        }
        case TransferFunction.LnLnLnS:
        {
          result = x.LnS().LnS().LnS();
          break;
        }
        case TransferFunction.Power1_5A:
        {
          result = x.PowA(1.5);
          break;
        }
        case TransferFunction.Power1_5S:
        {
          result = x.PowS(1.5);
          break;
        }
        case TransferFunction.PowerRoot1_5A:
        {
          // The exponent 2/3 inverts Power1_5, so 8 gives 4 and 4 raised to 1.5 gives 8 again.
          result = x.PowA(2.0/3.0);
          break;
        }
        case TransferFunction.PowerRoot1_5S:
        {
          result = x.PowS(2.0/3.0);
          break;
        }
        case TransferFunction.Power2:
        {
          result = x.Sqr();
          break;
        }
        case TransferFunction.PowerRoot2A:
        {
          result = x.SqrtA();
          break;
        }
        case TransferFunction.PowerRoot2S:
        {
          result = x.SqrtS();
          break;
        }
        case TransferFunction.Power3:
        {
          result = x.Pow3();
          break;
        }
        case TransferFunction.PowerRoot3A:
        {
          result = x.PowRoot3A();
          break;
        }
        case TransferFunction.PowerRoot3S:
        {
          result = x.PowRoot3S();
          break;
        }
        case TransferFunction.Power4:
        {
          result = x.Pow4();
          break;
        }
        case TransferFunction.PowerRoot4A:
        {
          result = x.PowRoot4A();
          break;
        }
        case TransferFunction.PowerRoot4S:
        {
          result = x.PowRoot4S();
          break;
        }
        case TransferFunction.Power8:
        {
          result = x.Pow8();
          break;
        }
        case TransferFunction.PowerRoot8A:
        {
          result = x.PowRoot8A();
          break;
        }
        case TransferFunction.PowerRoot8S:
        {
          result = x.PowRoot8S();
          break;
        }

        default:
          throw new ArgumentOutOfRangeException($"Unhandled transfer function \"{transferFunction}\"");
      }

      return result;
    }
    /// <summary>
    /// Euclidean length of the vector, the square root of the sum of squared components, so {3, 4}
    /// gives 5 and an empty array gives 0.
    /// </summary>
    public static double CartesianRadiusAbs(double[] cartesians)
    {
      if (cartesians == null)
        throw new ArgumentException("Invalid number of cartesian factors.");

      int count = cartesians.Length;
      double sum = 0d;
      for (int i = 0; i < count; i++)
        sum += cartesians[i].Sqr();
      return Math.Sqrt(sum);
    }
    public static double Cos(this double x)
    {
      return Math.Cos(x);
    }
    public static double Cosh(this double x)
    {
      return Math.Cosh(x);
    }
    /// <summary>
    /// Steps down cyclically within [min, max]: any x at or below min wraps to max, so Decrement(0,
    /// 0, 3) gives 3.
    /// </summary>
    public static int Decrement(int x, int min, int max)
    {
      if (x > min)
        return --x;
      else
        return max;
    }
    public static double DegreesToRadians(this double x)
    {
      return x / 180d * Pi;
    }
    /// <summary>
    /// The int cast truncates toward zero, so 3 by 4 gives 5 but 1 by 1 gives 1 rather than 1.414.
    /// </summary>
    public static int DiagonalInteger(int width, int height)
    {
      return (int)Math.Sqrt(width * width + height * height);
    }
    public static double DiagonalReal(double width, double height)
    {
      return Math.Sqrt(width * width + height * height);
    }

    public static double DiagonalReal(double width, double height, double depth)
    {
      return Math.Sqrt(width * width + height * height + depth * depth);
    }
    /// <summary>
    /// Pushes values inside the band [-d, d] out to its edge while keeping their side, with 0
    /// counted as positive. With d = 0.1, 0.05 gives 0.1, -0.05 gives -0.1 and 0.3 is returned
    /// unchanged. The distance is made positive first, so a negative argument behaves the same.
    /// </summary>
    public static double EnsureMinimumDistanceToZero(this double x, double minimumDistance)
    {
      minimumDistance = minimumDistance.Abs();

      if (x >= 0d && x <= minimumDistance)
        return minimumDistance;
      else if (x < 0d && x >= -minimumDistance)
        return -minimumDistance;
      else
        return x;
    }
    public static double Exp(this double x)
    {
      return Math.Exp(x);
    }
    /// <summary>
    /// Computed in double so that results past the int range stay representable; 0 and 1 give 1,
    /// and from 171 upward the product overflows to positive infinity.
    /// </summary>
    public static double Factorial(int x)
    {
      if (x < 0)
        throw new ArgumentOutOfRangeException(nameof(x), "x < 0");

      double result = 1;
      for (int i = 2; i <= x; i++)
        result *= i;
      return result;
    }
    public static byte FindMin(byte x, byte y, byte z)
    {
      return Math.Min(Math.Min(x, y), z);
    }
    public static ushort FindMin(ushort x, ushort y, ushort z)
    {
      return Math.Min(Math.Min(x, y), z);
    }
    public static int FindMin(int x, int y, int z)
    {
      return Math.Min(Math.Min(x, y), z);
    }
    public static double FindMin(double x, double y, double z)
    {
      return Math.Min(Math.Min(x, y), z);
    }
    public static byte FindMax(byte x, byte y, byte z)
    {
      return Math.Max(Math.Max(x, y), z);
    }
    public static ushort FindMax(ushort x, ushort y, ushort z)
    {
      return Math.Max(Math.Max(x, y), z);
    }
    public static int FindMax(int x, int y, int z)
    {
      return Math.Max(Math.Max(x, y), z);
    }
    public static double FindMax(double x, double y, double z)
    {
      return Math.Max(Math.Max(x, y), z);
    }
    /// <summary>
    /// Values already in [0, 1] are returned as is, so 1 stays 1 instead of becoming 0. Without
    /// mirroring the result is x minus its floor, so -1.25 gives 0.75.
    /// </summary>
    public static double FractionalPart(this double x, bool useMirroring)
    {
      if (x >= 0d && x <= 1d)
        return x;
      else if (useMirroring)
      {
        // The floored part is kept as a long so that its parity can be tested below.
        long floored = (long)Math.Floor(x);
        double fraction = x - Math.Floor(x);

        // Odd integer parts run the fraction backwards, giving a triangle wave: 1.25 gives 0.75
        // and 2.25 gives 0.25; for -1.25 the floored part is -2, so it gives 0.75.
        if (floored % 2 != 0L) // ... to support negative odd numbers.
          return 1d - fraction;
        else
          return fraction;
      }
      else
        return x - Math.Floor(x);
    }
    /// <summary>
    /// Folds x into a running minimum and maximum and returns the updated pair; calling it once per
    /// element with the previous result tracks the extremes of a sequence.
    /// </summary>
    public static (double Min, double Max) GetMinMax(this double x, double min, double max)
    {
      if (x < min)
        min = x;
      if (x > max)
        max = x;
      return (min, max);
    }
    public static (int Min, int Max) GetMinMax(this int x, int min, int max)
    {
      if (x < min)
        min = x;
      if (x > max)
        max = x;
      return (min, max);
    }
    public static bool HasError(this double x)
    {
      return double.IsInfinity(x) || double.IsNaN(x);
    }
    /// <summary>
    /// Steps up cyclically within [min, max]: any x at or above max wraps to min, so Increment(3,
    /// 0, 3) gives 0.
    /// </summary>
    public static int Increment(int x, int min, int max)
    {
      if (x < max)
        return ++x;
      else
        return min;
    }
    /// <summary>
    /// Adds one to the buffer as a little-endian counter: byte 0 is the least significant, and a
    /// byte at 255 becomes 0 and carries into the next one. An empty buffer is left untouched.
    /// </summary>
    public static void Increment(byte[] buffer)
    {
      int max = buffer.Length;
      int i = 0;

      while (i < max)
      {
        if (buffer[i] < byte.MaxValue)
        {
          ++buffer[i];
          break;
        }
        else
        {
          buffer[i] = 0;
          if (i < max - 1)
            ++i;
          else
            i = 0;
        }
      }
    }
    /// <summary>
    /// Linear interpolation between min and max for x in [0, 1]. x is validated with tolerance
    /// first, and the final Limit absorbs the tiny overshoot that the tolerance lets through. With
    /// min 10 and max 20, x = 0.25 gives 12.5.
    /// </summary>
    public static double Interpolate(this double x, double min, double max)
    {
      x.ValidateUnitaryScalar();
      
      return (min + (max - min) * x).Limit(min, max);
    }
    /// <summary>
    /// Returns false whenever either value is NaN or infinite, so NaN never equals itself here.
    /// Otherwise two values are equal when their absolute difference is below the precision, or
    /// when that difference divided by the larger magnitude is. With the default 1e-12, 1e6 and 1e6
    /// + 1e-7 fail the absolute test but give a relative 1e-13 and pass. The absolute test runs
    /// first, which also keeps the relative division from seeing two zeros.
    /// </summary>
    public static bool IsEqualWithinEps(this double x1, double x2, double equalityPrecision = EqualityPrecision)
    {
      if (equalityPrecision < EqualityPrecisionMin || equalityPrecision > 1d)
        throw new System.ArgumentOutOfRangeException(nameof(equalityPrecision), "equalityPrecision <= 0 || equalityPrecision > 1");

      if (x1.HasError() || x2.HasError())
        return false;

      double delta = (x1 - x2).Abs();

      if (delta < equalityPrecision)
        return true;

      double largerMagnitude = Highest(x1.Abs(), x2.Abs());

      return delta / largerMagnitude < equalityPrecision;
    }
    /// <summary>
    /// The four ordered comparisons treat values equal within tolerance as equal, so an x1 that is
    /// 1e-14 below x2 counts as higher-or-equal and is not smaller outside the tolerance.
    /// </summary>
    public static bool IsEqualWithinEpsOrHigher(this double x1, double x2, double equalityPrecision = EqualityPrecision)
    {
      return x1.IsEqualWithinEps(x2, equalityPrecision) || x1 >= x2;
    }
    public static bool IsEqualWithinEpsOrSmaller(this double x1, double x2, double equalityPrecision = EqualityPrecision)
    {
      return x1.IsEqualWithinEps(x2, equalityPrecision) || x1 <= x2;
    }
    public static bool IsHigherOutsideEps(this double x1, double x2, double equalityPrecision = EqualityPrecision)
    {
      return !x1.IsEqualWithinEps(x2, equalityPrecision) && x1 > x2;
    }
    public static bool IsSmallerOutsideEps(this double x1, double x2, double equalityPrecision = EqualityPrecision)
    {
      return !x1.IsEqualWithinEps(x2, equalityPrecision) && x1 < x2;
    }
    /// <summary>
    /// Purely absolute comparison, so it becomes strict for large values: 1000000 and 1000000.001
    /// differ by 0.001 and are not roughly equal.
    /// </summary>
    public static bool IsRoughlyEqualTo(this double x, double y, double precision)
    {
      return Math.Abs(x - y) < precision;
    }
    public static bool IsRoughlyEqualTo(this double x, double y)
    {
      return x.IsRoughlyEqualTo(y, RoughlyEqualToPrecision);
    }
    public static bool IsRoughlyZero(this double x)
    {
      return x.IsRoughlyEqualTo(0d, RoughlyEqualToPrecision);
    }
    public static bool IsZeroWithinEps(this double x, double equalityPrecision = EqualityPrecision)
    {
      return x.IsEqualWithinEps(0d, equalityPrecision);
    }
    public static bool IsntZeroWithinEps(this double x, double equalityPrecision = EqualityPrecision)
    {
      return !x.IsEqualWithinEps(0d, equalityPrecision);
    }
    /// <summary>
    /// Infinities are excluded because the floor of infinity equals itself; NaN fails the equality
    /// and also gives false.
    /// </summary>
    public static bool IsInteger(this double value)
    {
      return !double.IsInfinity(value) && Math.Floor(value) == value;
    }
    /// <summary>
    /// Clamps x into the range; when min exceeds max the bounds act swapped, so Limit(15, 10, 0)
    /// gives 10 and Limit(-3, 10, 0) gives 0.
    /// </summary>
    public static int Limit(this int x, int min, int max)
    {
      if (min <= max)
      {
        if (x <= min)
          return min;
        else if (x >= max)
          return max;
      }
      else
      {
        // ... legacy support for inverted parameters.
        if (x <= max)
          return max;
        else if (x >= min)
          return min;
      }
      return x;
    }
    /// <summary>
    /// Same clamping rules as the int overload, including swapped bounds; NaN fails every
    /// comparison and is returned unchanged.
    /// </summary>
    public static double Limit(this double x, double min, double max)
    {
      if (min <= max)
      {
        if (x <= min)
          return min;
        else if (x >= max)
          return max;
      }
      else
      {
        // ... legacy support for inverted parameters.
        if (x <= max)
          return max;
        else if (x >= min)
          return min;
      }
      return x;
    }
    
    /// <summary>
    /// Base-10 logarithm of the absolute value. In signed mode the sign of x multiplies the result,
    /// so -100 gives -2 and -0.01 gives 2, because the log of a magnitude below 1 is already
    /// negative.
    /// </summary>
    public static double Lg10(this double x, NegativeMode mode)
    {
      switch (mode)
      {
        case NegativeMode.Absolute:
          return Math.Log10(x.Abs());
        case NegativeMode.SignedOfAbsolute:
        {
          double result = Math.Log10(x.Abs());
          
          // For an x of 0 the log is negative infinity and Sign would be 0. Skipping the
          // multiplication keeps negative infinity instead of the NaN that 0 times infinity would
          // give.
          if (!double.IsInfinity(result))
            return x.Sign() * result;
          else
            return result;
        }

        default:
          throw new ArgumentOutOfRangeException(nameof(mode));
      }
    }
    public static double Lg10A(this double x)
    {
      return x.Lg10(NegativeMode.Absolute);
    }
    public static double Lg10S(this double x)
    {
      return x.Lg10(NegativeMode.SignedOfAbsolute);
    }

    /// <summary>
    /// Natural-log counterpart of Lg10, with the same absolute and signed modes and the same guard
    /// for 0.
    /// </summary>
    public static double Ln(this double x, NegativeMode mode)
    {
      switch (mode)
      {
        case NegativeMode.Absolute:
          return Math.Log(x.Abs());
        case NegativeMode.SignedOfAbsolute:
        {
          double result = Math.Log(x.Abs());
          
          if (!double.IsInfinity(result))
            return x.Sign() * result;
          else
            return result;
        }

        default:
          throw new ArgumentOutOfRangeException(nameof(mode));
      }
    }
    public static double LnA(this double x)
    {
      return x.Ln(NegativeMode.Absolute);
    }
    public static double LnS(this double x)
    {
      return x.Ln(NegativeMode.SignedOfAbsolute);
    }
    /// <summary>
    /// Applies Ln count times, and a count of 0 or less returns x unchanged. In absolute mode, e^e
    /// with count 2 gives e, then 1.
    /// </summary>
    public static double LoopLn(this double x, int count, NegativeMode mode)
    {
      if (count <= 0)
        return x;

      for (int i = 1; i <= count; i++)
        x = x.Ln(mode);
      
      return x;
    }
    public static double LoopLnA(this double x, int count)
    {
      return x.LoopLn(count, NegativeMode.Absolute);
    }
    public static double LoopLnS(this double x, int count)
    {
      return x.LoopLn(count, NegativeMode.SignedOfAbsolute);
    }
    /// <summary>
    /// Repeats x -&gt; ln(1 + |x|), which is defined for every finite input and never negative; 0
    /// stays 0, and e - 1 becomes 1 after one step.
    /// </summary>
    public static double LoopLnAbsXPlus1(this double x, int count)
    {
      if (count <= 0)
        return x;

      for (int i = 1; i <= count; i++)
        x = (1d + x.Abs()).LnA();
      
      return x;
    }
    public static int Lowest(this int x1, int x2)
    {
      return Math.Min(x1, x2);
    }
    public static double Lowest(this double x1, double x2)
    {
      return Math.Min(x1, x2);
    }
    public static int Highest(this int x1, int x2)
    {
      return Math.Max(x1, x2);
    }
    public static double Highest(this double x1, double x2)
    {
      return Math.Max(x1, x2);
    }
    /// <summary>
    /// Exponents 2 to 6 use repeated multiplication instead of Math.Pow, and other exponents fall
    /// through to Math.Pow. An exponent of 1 returns b before any other test, and a zero base
    /// returns 0 without calling Math.Pow.
    /// </summary>
    public static double OptimizedPower(double b, double power)
    {
      if (power == 1d)
        return b;
      
      if (b == 0d)
        return 0d;

      if (power == 2d)
        return b * b;
      else if (power == 3d)
        return b * b * b;
      else if (power == 4d)
        return b * b * (b * b);
      else if (power == 5d)
        return b * b * (b * b) * b;
      else if (power == 6d)
      {
        double bb = b * b;
        return bb * bb * bb;
      }
      else
        return Math.Pow(b, power);
    }
    /// <summary>
    /// Decreasing reciprocal curve with a sign-dependent denominator. Non-unitary with limit L
    /// gives L^2 / (x + L) for x at or above 0, so x = 0 gives L and x = L gives L/2; unitary
    /// divides by L, so x = 0 gives 1. Negative x uses x - L and gives a negative result, for
    /// example -L/2 at x = -L. The absolute value of the limit is used, and for L of 1 both forms
    /// coincide, hence the shortcut.
    /// </summary>
    public static double PhiAlways(this double x, double limit, bool unitary = false)
    {
      double positiveLimit = limit.Abs();

      if (positiveLimit == 1d)
      {
        if (x >= 0d)
          return 1d / (x + 1d);
        else
          return 1d / (x - 1d);
      }
      
      if (unitary)
      {
        if (x >= 0d)
          return positiveLimit / (x + positiveLimit);
        else
          return positiveLimit / (x - positiveLimit);
      }
      else
      {
        if (x >= 0d)
          return positiveLimit * positiveLimit / (x + positiveLimit);
        else
          return positiveLimit * positiveLimit / (x - positiveLimit);
      }
    }
    /// <summary>
    /// Identity inside [-L, L] and the reflection L^2 / x outside it, which meet at |x| = L; with L
    /// = 2, x = 1 stays 1 and x = 4 gives 1. The unitary form divides by L inside and uses L / x
    /// outside, so its output stays within [-1, 1].
    /// </summary>
    public static double PhiOutside(this double x, double limit, bool unitary = false)
    {
      double positiveLimit = limit.Abs();

      if (positiveLimit == 1d)
      {
        if (x.Abs() <= 1d)
          return x;
        else
          return 1d / x;
      }

      if (unitary)
      {
        if (x.Abs() <= positiveLimit)
          return x / positiveLimit;
        else
          return positiveLimit / x;
      }
      else
      {
        if (x.Abs() <= positiveLimit)
          return x;
        else
          return positiveLimit * positiveLimit / x;
      }
    }
    /// <summary>
    /// Raises the magnitude of x to the power, so fractional powers of negative numbers, which
    /// Math.Pow returns as NaN, still give a value. Signed mode reapplies the sign, so PowS(-8,
    /// 1/3) is about -2 while PowA gives about 2.
    /// </summary>
    public static double Pow(this double x, double power, NegativeMode mode)
    {
      switch (mode)
      {
        case NegativeMode.Absolute:
          return Math.Pow(x.Abs(), power);
        case NegativeMode.SignedOfAbsolute:
          return x.Sign() * Math.Pow(x.Abs(), power);

        default:
          throw new ArgumentOutOfRangeException(nameof(mode));
      }
    }
    public static double PowA(this double x, double power)
    {
      return x.Pow(power, NegativeMode.Absolute);
    }
    public static double PowS(this double x, double power)
    {
      return x.Pow(power, NegativeMode.SignedOfAbsolute);
    }

    public static double Pow2(this double x)
    {
      return x * x;
    }
    public static double PowRoot2(this double x, NegativeMode mode)
    {
      return x.Pow(1d/2d, mode);
    }
    public static double PowRoot2A(this double x)
    {
      return x.PowA(1d/2d);
    }
    public static double PowRoot2S(this double x)
    {
      return x.PowS(1d/2d);
    }

    public static double Pow3(this double x)
    {
      return x * x * x;
    }
    public static double PowRoot3(this double x, NegativeMode mode)
    {
      return x.Pow(1d/3d, mode);
    }
    public static double PowRoot3A(this double x)
    {
      return x.PowA(1d/3d);
    }
    public static double PowRoot3S(this double x)
    {
      return x.PowS(1d/3d);
    }

    public static double Pow4(this double x)
    {
      return (x * x).Sqr();
    }
    public static double PowRoot4(this double x, NegativeMode mode)
    {
      return x.Pow(1d/4d, mode);
    }
    public static double PowRoot4A(this double x)
    {
      return x.PowA(1d/4d);
    }
    public static double PowRoot4S(this double x)
    {
      return x.PowS(1d/4d);
    }

    /// <summary>
    /// Eighth power by squaring three times, x * x and then two more squarings.
    /// </summary>
    public static double Pow8(this double x)
    {
      return Sqr(Sqr(x * x));
    }
    public static double PowRoot8(this double x, NegativeMode mode)
    {
      return x.Pow(1d/8d, mode);
    }
    public static double PowRoot8A(this double x)
    {
      return x.PowA(1d/8d);
    }
    public static double PowRoot8S(this double x)
    {
      return x.PowS(1d/8d);
    }
    /// <summary>
    /// Floor division of x by the period; the negative branch rounds toward negative infinity,
    /// so -1 with period 1 gives -1 and -0.5 gives -1.
    /// </summary>
    public static int Quot(this double x, double period)
    {
      if (period <= 0d)
        throw new ArgumentOutOfRangeException(nameof(period));

      if (x >= 0d)
        return (int)Math.Floor(x / period);
      else
        return (int)Math.Floor(x / period);
    }
    public static double RadiansToDegrees(this double x)
    {
      return x / Pi * 180d;
    }
    /// <summary>
    /// Shifts negative angles by one full turn, so -pi/2 gives 270. Only one turn is added, so -3pi
    /// still gives -180.
    /// </summary>
    public static double RadiansToDegreesTryPositive(this double x)
    {
      if (x >= 0d)
        return x / Pi * 180d;
      else
        return 360d + x / Pi * 180d;
    }
    /// <summary>
    /// Uniform value in [min, max) from the shared generator. Equal bounds return min without
    /// drawing a number, and inverted bounds throw.
    /// </summary>
    public static double Random(double min, double max)
    {
      if (max < min)
        throw new ArgumentException("The maximum is smaller than the minimum.");
      else if (max == min)
        return min;
      else
        return min + (Rng.NextDouble() * (max - min));
    }
    /// <summary>
    /// The int cast truncates the scaled value and NextDouble stays below 1, so for non-negative
    /// bounds max is only returned when it equals min; RandomInt(0, 3) gives 0, 1 or 2.
    /// </summary>
    public static int RandomInt(int min, int max)
    {
      if (max < min)
        throw new ArgumentException("The maximum is smaller than the minimum.");
      else if (max == min)
        return min;
      else
        return (int)(min + (Rng.NextDouble() * (max - min)));
    }
    /// <summary>
    /// Remainder that lies in [0, period). The C# % keeps the sign of x, so for negative x the
    /// period is added and the remainder taken again: -1 with period 3 gives 2, and -3 gives 0.
    /// </summary>
    public static int Rest(this int x, int period)
    {
      if (period <= 0)
        throw new ArgumentOutOfRangeException(nameof(period));

      if (x >= 0)
        return x % period;
      else
        return (x % period + period) % period;
    }
    /// <summary>
    /// Height that keeps the source aspect ratio at the new width, rounded half away from zero;
    /// 1920 by 1080 resized to width 1280 gives 720.
    /// </summary>
    public static int ResizeHeightToAspectRatio(this int newWidth, int fromWidth, int fromHeight)
    {
      return ((double)fromHeight * newWidth / fromWidth).RoundInt();
    }
    /// <summary>
    /// Double version of Rest with the same negative handling; -0.5 with period 1 gives 0.5.
    /// </summary>
    public static double Rest(this double x, double period)
    {
      if (period <= 0d)
        throw new ArgumentOutOfRangeException(nameof(period));

      if (x >= 0d)
        return x % period;
      else
        return (x % period + period) % period;
    }
    /// <summary>
    /// Rounds half away from zero rather than Math.Round's default of half to even, so 2.5 gives 3
    /// and -2.5 gives -3.
    /// </summary>
    public static double Round(this double x)
    {
      return Math.Round(x, MidpointRounding.AwayFromZero);
    }
    public static int RoundInt(this double x)
    {
      return (int)Math.Round(x, MidpointRounding.AwayFromZero);
    }
    /// <summary>
    /// Maps x linearly from one range to another, then clamps to the target range, whose bounds may
    /// be in either order. The source range may be inverted, but x must lie between its bounds or
    /// an exception is thrown. A source range that collapses to one value within tolerance skips
    /// the mapping and only clamps x. For 5 from [0, 10] to [100, 200] the result is 150.
    /// </summary>
    public static double ScaleFromToRange(this double x, double fromMin, double fromMax, double toMin, double toMax)
    {
      if (fromMin.IsEqualWithinEps(fromMax))
        return x.Limit(toMin, toMax);

      double fromMinimum = fromMin.Lowest(fromMax);
      double fromMaximum = fromMin.Highest(fromMax);

      if (x < fromMinimum)
        throw new ArgumentOutOfRangeException(nameof(fromMin), "x < fromMin");
      else if (x > fromMaximum)
        throw new ArgumentOutOfRangeException(nameof(fromMax), "x > fromMax");
      
      return (toMin + (toMax - toMin) * (x - fromMin) / (fromMax - fromMin)).Limit(toMin, toMax);
    }
    public static double ScaleUnitaryToRange(this double x, double min, double max)
    {
      return x.ScaleFromToRange(0d, 1d, min, max);
    }
    public static double ScaleRangeToUnitary(this double x, double min, double max)
    {
      return x.ScaleFromToRange(min, max, 0d, 1d);
    }
    /// <summary>
    /// Reshapes x in [0, 1] with a power curve whose exponent comes from the acceleration: a
    /// positive a gives 1 - a, so 0.5 gives 0.5, and a negative a gives 1 / (1 + a), so -0.5 gives
    /// 2. Beginning applies the power at the start, End mirrors it at the end, and BeginningEnd
    /// joins two halves scaled so that 0.5 maps to 0.5; with exponent 2, x = 0.25 gives 0.125. None
    /// or a zero acceleration return x before any validation.
    /// </summary>
    public static double ScaleUnitaryAcceleration(this double x, BoundariesAccelerationMode accelerationMode, double acceleration)
    {
      if (accelerationMode == BoundariesAccelerationMode.None || acceleration == 0d)
        return x;

      if (x < 0d || x > 1d)
        throw new ArgumentOutOfRangeException($"\"x\" = {x} is outside of [0...1]");
      if (acceleration <= -1d || acceleration >= 1d)
        throw new ArgumentOutOfRangeException($"\"acceleration\" = {acceleration} is outside of (-1...+1).");

      double exponent = acceleration >= 0d ? 1d - acceleration : 1d / (1d + acceleration);

      if (accelerationMode == BoundariesAccelerationMode.BeginningEnd)
      {
        if (x < 0.5)
          return Math.Pow(x, exponent) / Math.Pow(0.5, exponent) / 2d;
        else
          return 1d - Math.Pow((1d-x), exponent) / Math.Pow(0.5, exponent) / 2d;
      }
      else if (accelerationMode == BoundariesAccelerationMode.Beginning)
        return Math.Pow(x, exponent);
      else if (accelerationMode == BoundariesAccelerationMode.End)
        return 1d - Math.Pow((1d-x), exponent);
        
      // Reached only by a mode that none of the branches handle, after the argument checks.
      throw new System.ComponentModel.InvalidEnumArgumentException($"Unhandled boundaries acceleration mode \"{accelerationMode}\"");
    }
    /// <summary>
    /// Two-segment tone curve. x is normalized over its range and split at unitaryMidX into shadows
    /// and highlights segments. Each segment is bent by a power, with its exponent derived from the
    /// factor as in ScaleUnitaryAcceleration, and mapped onto [0, unitaryMidY] or [unitaryMidY, 1],
    /// then onto the y range. An x at unitaryMidX maps to unitaryMidY. With both midpoints 0.5 and
    /// a shadows factor of 0.5, x = 0.25 becomes 0.5 within its segment, 0.707 after the power and
    /// 0.354 overall.
    /// </summary>
    public static double ScaleUnitaryDoubleCurve(this double x, double xRangeStart, double xRangeEnd, double yRangeStart, double yRangeEnd, double unitaryMidX, double unitaryMidY, double shadowsFactor, double highlightsFactor)
    {
      // The x range is accepted in either order.
      if (xRangeStart <= xRangeEnd)
      {
        if (x < xRangeStart || x > xRangeEnd)
          throw new ArgumentOutOfRangeException($"\"x\" = {x} is outside of [{xRangeStart}...{xRangeEnd}]");
      }
      else
      {
        if (x < xRangeEnd || x > xRangeStart)
          throw new ArgumentOutOfRangeException($"\"x\" = {x} is outside of [{xRangeEnd}...{xRangeStart}]");
      }

      if (unitaryMidX <= 0d || unitaryMidX >= 1d)
        throw new ArgumentOutOfRangeException($"\"unitaryMidX\" = {unitaryMidX} is outside of (0...1)");
      if (unitaryMidY <= 0d || unitaryMidY >= 1d)
        throw new ArgumentOutOfRangeException($"\"unitaryMidY\" = {unitaryMidY} is outside of (0...1)");
      if (shadowsFactor <= -1d || shadowsFactor >= 1d)
        throw new ArgumentOutOfRangeException($"\"shadowsFactor\" = {shadowsFactor} is outside of (-1...+1).");
      if (highlightsFactor <= -1d || highlightsFactor >= 1d)
        throw new ArgumentOutOfRangeException($"\"highlightsFactor\" = {highlightsFactor} is outside of (-1...+1).");

      double xRelative = ((x - xRangeStart) / (xRangeEnd - xRangeStart)).Limit(0d, 1d);
      bool isShadows = xRelative < unitaryMidX;

      double segmentStartX = isShadows ? 0d : unitaryMidX;
      double segmentEndX = isShadows ? unitaryMidX : 1d;
      double segmentStartY = isShadows ? 0d : unitaryMidY;
      double segmentEndY = isShadows ? unitaryMidY : 1d;

      double exponentRange = isShadows ? shadowsFactor : highlightsFactor;
      exponentRange = exponentRange >= 0d ? 1d - exponentRange : 1d / (1d + exponentRange);

      double yRelative = PowA(((xRelative - segmentStartX) / (segmentEndX - segmentStartX)).Limit(0d, 1d), exponentRange);
      
      double newY = (segmentStartY + (segmentEndY - segmentStartY) * yRelative).Limit(0d, 1d);

      return (yRangeStart + (yRangeEnd - yRangeStart) * newY).Limit(yRangeStart, yRangeEnd);
    }
    public static double ScaleUnitaryDoubleCurve(this double x, double unitaryMidX, double unitaryMidY, double shadowsFactor, double highlightsFactor)
    {
      return x.ScaleUnitaryDoubleCurve(0d, 1d, 0d, 1d, unitaryMidX, unitaryMidY, shadowsFactor, highlightsFactor);
    }
    public static double ScaleUnitaryDoubleCurve(this double x, double shadowsFactor, double highlightsFactor)
    {
      return x.ScaleUnitaryDoubleCurve(0d, 1d, 0d, 1d, 0.5, 0.5, shadowsFactor, highlightsFactor);
    }
    /// <summary>
    /// Piecewise-linear remap that moves the initial anchor to the final anchor while keeping 0 and
    /// 1 fixed; with anchors 0.25 and 0.5, x = 0.25 gives 0.5 and x = 0.5 gives about 0.667. Equal
    /// anchors return x before any validation.
    /// </summary>
    public static double ScaleUnitaryMirrored(this double x, double initialAnchorPoint, double finalAnchorPoint)
    {
      if (initialAnchorPoint == finalAnchorPoint)
        return x;
      
      if (x < 0d || x > 1d)
        throw new System.InvalidOperationException("x < 0 || x > 1");
      if (initialAnchorPoint <= 0d || initialAnchorPoint >= 1d)
        throw new System.InvalidOperationException("initialAnchorPoint <= 0 || initialAnchorPoint >= 1");

      if (finalAnchorPoint <= 0d || finalAnchorPoint >= 1d)
        throw new System.InvalidOperationException("finalAnchorPoint <= 0 || finalAnchorPoint >= 1");

      double shadow = initialAnchorPoint;
      double highlight = finalAnchorPoint;

      return (x <= shadow ? x / shadow * highlight : highlight + (x - shadow) / (1d - shadow) * (1d - highlight)).Limit(0d, 1d);
    }
    /// <summary>
    /// Converts a unitary value to an integer in [0, max], clamping values outside [0, 1] and
    /// rounding half away from zero, so 0.5 with max 255 gives 128.
    /// </summary>
    public static int ScaleUnitaryToInt(this double x, int max)
    {
      if (x < 0d)
        return 0;
      else if (x > 1d)
        return max;
      else
        return (x * max).RoundInt().Limit(0, max);
    }
    public static int Sign(this int x)
    {
      if (x == 0)
        return 0;

      if (x <= 0)
        return -1;
      else
        return 1;
    }
    /// <summary>
    /// NaN maps to 1 because Math.Sign throws an ArithmeticException for NaN; the signed logarithm,
    /// power and square-root helpers call this.
    /// </summary>
    public static int Sign(this double x)
    {
      if (!double.IsNaN(x))
        return Math.Sign(x);
      else
        return 1;
    }
    public static double Sin(this double x)
    {
      return Math.Sin(x);
    }
    public static double Sinh(this double x)
    {
      return Math.Sinh(x);
    }
    public static int Sqr(this int x)
    {
      return x * x;
    }
    public static double Sqr(this double x)
    {
      return x * x;
    }
    public static double Half(this double x)
    {
      return x / 2d;
    }
    /// <summary>
    /// Square root of the magnitude, with the sign of x reapplied in signed mode, so SqrtS(-9) is
    /// -3 and SqrtA(-9) is 3.
    /// </summary>
    public static double Sqrt(this double x, NegativeMode mode)
    {
      switch (mode)
      {
        case NegativeMode.Absolute:
          return Math.Sqrt(x.Abs());
        case NegativeMode.SignedOfAbsolute:
          return x.Sign() * Math.Sqrt(x.Abs());

        default:
          throw new ArgumentOutOfRangeException(nameof(mode));
      }
    }
    public static double SqrtA(this double x)
    {
      return x.Sqrt(NegativeMode.Absolute);
    }
    public static double SqrtS(this double x)
    {
      return x.Sqrt(NegativeMode.SignedOfAbsolute);
    }
    /// <summary>
    /// Tolerant check: a value such as -1e-13 passes because it equals 0 within the default
    /// precision.
    /// </summary>
    public static void ValidatePositiveScalar(this double x)
    {
      if (x.IsSmallerOutsideEps(0d))
        throw new InvalidOperationException($"A positive supraunitary scalar must have a value of at least 0, not {x}.");
    }
    /// <summary>
    /// Accepts [0, 1] with the default tolerance at both ends, so 1 + 1e-13 passes; Interpolate
    /// clamps such values afterwards.
    /// </summary>
    public static void ValidateUnitaryScalar(this double x)
    {
      if (x.IsSmallerOutsideEps(0d) || x.IsHigherOutsideEps(1d))
        throw new InvalidOperationException($"A unitary scalar must have a value within [0...1], not {x}.");
    }
  }
}
