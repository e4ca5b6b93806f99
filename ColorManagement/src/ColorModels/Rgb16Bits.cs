/*
 * Stores a colour as three 16-bit channels, built from 8-bit, 16-bit or scalar channels; 8-bit
 * values are read back from each channel's high byte, and the text form comes from
 * TypeableColorConverter.
 */
using Got.Libraries;
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class Rgb16Bits : ColorModel, IRgb16Bits
{
    public static readonly Rgb16Bits Black = new ();
    public static readonly Rgb16Bits White = FromRgb16Bits(ColorLib.Rgb16BitsMax, ColorLib.Rgb16BitsMax, ColorLib.Rgb16BitsMax); 
    
    public ushort R { get; set; }
    public ushort G { get; set; }
    public ushort B { get; set; }
    
    /// <summary>
    /// Keeps only the high byte, so 0x8080 gives 0x80 and 0x00FF gives 0.
    /// </summary>
    public byte R8Bits => (byte)(R >> 8);
    public byte G8Bits => (byte)(G >> 8);
    public byte B8Bits => (byte)(B >> 8);

    public Rgb16Bits() { }
    
    /// <summary>
    /// Copies the byte into both halves so that 8-bit full scale maps onto 16-bit full scale: 0xFF
    /// gives 0xFFFF and 0x80 gives 0x8080, which R8Bits turns back into 0x80.
    /// </summary>
    public static Rgb16Bits FromRgb8Bits(byte r, byte g, byte b) => new ()
    {
        R = (ushort)((r << 8) + r), 
        G = (ushort)((g << 8) + g), 
        B = (ushort)((b << 8) + b),
    };
    
    public static Rgb16Bits FromRgb16Bits(ushort r, ushort g, ushort b) => new() { R = r, G = g, B = b };

    public static Rgb16Bits FromRgbScalar(double r, double g, double b) => new ()
    {
        R = ColorLib.ScalarToRgb16Bits(r),
        G = ColorLib.ScalarToRgb16Bits(g),
        B = ColorLib.ScalarToRgb16Bits(b),
    };
    
    public static Rgb16Bits FromRgbScalar(IRgbScalar rgb) => new ()
    {
        R = ColorLib.ScalarToRgb16Bits(rgb.R),
        G = ColorLib.ScalarToRgb16Bits(rgb.G),
        B = ColorLib.ScalarToRgb16Bits(rgb.B),
    };

    /// <summary>
    /// MemberwiseClone copies the three ushort values, so the copy can change without affecting the
    /// original.
    /// </summary>
    public IRgb16Bits Clone() => (Rgb16Bits)MemberwiseClone();

    public override string ToString() => TypeableColorConverter.FromRgb16Bits(this).ToString();
}
