/*
 * Holds R, G and B as whole numbers on a scale from 0 to LimitSummary.Maximum;
 * MathLib.ScaleUnitaryToInt scales unit doubles into that range, and ToRgbScalar divides by the
 * maximum to return to doubles.
 */
using ColorManagement.Conversions;
using Got.Libraries;

namespace ColorManagement.ColorModels;

public class TypeableRgb : ColorModel, ITypeableRgb
{
    public static readonly ITypeableRgb Black = new TypeableRgb();
    /// <summary>
    /// White sets every channel to the maximum; Black leaves every channel at zero.
    /// </summary>
    public static readonly ITypeableRgb White = FromTypeableRgb(LimitSummary.Maximum, LimitSummary.Maximum, LimitSummary.Maximum);
    
    public int R { get; set; }
    public int G { get; set; }
    public int B { get; set; }

    public TypeableRgb() { }

    public static ITypeableRgb FromTypeableRgb(int r, int g, int b) => new TypeableRgb
    {
        R = r, 
        G = g, 
        B = b,
    };
    
    public static ITypeableRgb FromRgbScalar(double r, double g, double b) => new TypeableRgb
    {
        R = MathLib.ScaleUnitaryToInt(r, LimitSummary.Maximum),
        G = MathLib.ScaleUnitaryToInt(g, LimitSummary.Maximum),
        B = MathLib.ScaleUnitaryToInt(b, LimitSummary.Maximum)
    };
    
    public static ITypeableRgb FromRgbScalar(IRgbScalar rgb) => new TypeableRgb
    {
        R = MathLib.ScaleUnitaryToInt(rgb.R, LimitSummary.Maximum),
        G = MathLib.ScaleUnitaryToInt(rgb.G, LimitSummary.Maximum),
        B = MathLib.ScaleUnitaryToInt(rgb.B, LimitSummary.Maximum)
    };

    public ITypeableRgb Clone() => (TypeableRgb)MemberwiseClone();

    public IRgbScalar ToRgbScalar()
    {
        // Dividing by a double maximum sends the full-scale value back to exactly 1.0 and zero to
        // 0.0, with fractions in between kept.
        double maximum = LimitSummary.Maximum;
        return new RgbScalar(R / maximum, G / maximum, B / maximum);
    }

    public override string ToString() => TypeableColorConverter.FromTypeableRgb(this).ToString();
}
