/*
 * Stores a colour as three 8-bit channels, built directly, from 16-bit channels, or from scalar
 * channels through ColorLib.
 */
using Got.Libraries;
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class Rgb8Bits : ColorModel, IRgb8Bits
{
    public byte R { get; set; }
    public byte G { get; set; }
    public byte B { get; set; }

    public Rgb8Bits() { }

    public static Rgb8Bits FromRgb8Bits(byte r, byte g, byte b) => new () { R = r, G = g, B = b };
    
    /// <summary>
    /// Drops the low byte of each channel, so 0x80FF becomes 0x80 rather than rounding up to 0x81.
    /// </summary>
    public static Rgb8Bits FromRgb16Bits(ushort r, ushort g, ushort b) => new ()
    {
        R = (byte)(r >> 8), 
        G = (byte)(g >> 8), 
        B = (byte)(b >> 8),
    };
    
    public static Rgb8Bits FromRgbScalar(double r, double g, double b) => new ()
    {
        R = ColorLib.ScalarToRgb8Bits(r),
        G = ColorLib.ScalarToRgb8Bits(g),
        B = ColorLib.ScalarToRgb8Bits(b),
    };

    public static Rgb8Bits FromRgbScalar(IRgbScalar rgb) => new ()
    {
        R = ColorLib.ScalarToRgb8Bits(rgb.R),
        G = ColorLib.ScalarToRgb8Bits(rgb.G),
        B = ColorLib.ScalarToRgb8Bits(rgb.B),
    };

    /// <summary>
    /// The clone holds its own copies of the three bytes.
    /// </summary>
    public IRgb8Bits Clone() => (Rgb8Bits)MemberwiseClone();

    public override string ToString() => TypeableColorConverter.FromRgb8Bits(this).ToString();
    
    /// <summary>
    /// Plain channel text that does not go through the converter, e.g. R12-G34-B56.
    /// </summary>
    public string ToString8Bits() => $"R{R}-G{G}-B{B}";
}
