/*
 * Stores a colour as three double channels, built directly or from 8-bit and 16-bit channels whose
 * scaling to doubles ColorLib performs; the text form comes from TypeableColorConverter.
 */
using Got.Libraries;
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class RgbScalar : ColorModel, IRgbScalar
{
    public double R { get; set; }
    public double G { get; set; }
    public double B { get; set; }

    public RgbScalar() { }

    public RgbScalar(double r, double g, double b)
    {
        R = r;
        G = g;
        B = b;
    }

    /// <summary>
    /// Gives the same result as the three-argument constructor, alongside the other From factories.
    /// </summary>
    public static RgbScalar FromRgbScalar(double r, double g, double b) => new ()
    {
        R = r, G = g, B = b
    };

    public static RgbScalar FromRgb8Bits(byte r, byte g, byte b) => new ()
    {
        R = ColorLib.Rgb8BitsToScalar(r),
        G = ColorLib.Rgb8BitsToScalar(g),
        B = ColorLib.Rgb8BitsToScalar(b),
    };

    /// <summary>
    /// The interface overloads read each channel from the source and convert it exactly as the
    /// matching byte or ushort overload does.
    /// </summary>
    public static RgbScalar FromRgb8Bits(IRgb8Bits rgb) => new ()
    {
        R = ColorLib.Rgb8BitsToScalar(rgb.R),
        G = ColorLib.Rgb8BitsToScalar(rgb.G),
        B = ColorLib.Rgb8BitsToScalar(rgb.B),
    };

    public static RgbScalar FromRgb16Bits(ushort r, ushort g, ushort b) => new ()
    {
        R = ColorLib.Rgb16BitsToScalar(r),
        G = ColorLib.Rgb16BitsToScalar(g),
        B = ColorLib.Rgb16BitsToScalar(b),
    };
    
    public static RgbScalar FromRgb16Bits(IRgb16Bits rgb) => new ()
    {
        R = ColorLib.Rgb16BitsToScalar(rgb.R),
        G = ColorLib.Rgb16BitsToScalar(rgb.G),
        B = ColorLib.Rgb16BitsToScalar(rgb.B),
    };

    /// <summary>
    /// The doubles are copied by value, so the clone is independent of the original.
    /// </summary>
    public IRgbScalar Clone() => (RgbScalar)MemberwiseClone();

    public override string ToString() => TypeableColorConverter.FromRgbScalar(this).ToString();
}
