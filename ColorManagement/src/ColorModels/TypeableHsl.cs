/*
 * Holds H, S and L as whole numbers on a scale from 0 to LimitSummary.Maximum;
 * MathLib.ScaleUnitaryToInt scales unit doubles into that range, and ToHslScalar divides by the
 * maximum to return to doubles.
 */
using ColorManagement.Conversions;
using Got.Libraries;

namespace ColorManagement.ColorModels;

public class TypeableHsl : ColorModel, ITypeableHsl
{
    public static readonly ITypeableHsl Black = new TypeableHsl();
    /// <summary>
    /// Here all three components, saturation included, are set to the maximum.
    /// </summary>
    public static readonly ITypeableHsl White = FromTypeableHsl(LimitSummary.Maximum, LimitSummary.Maximum, LimitSummary.Maximum);
    
    public int H { get; set; }
    public int S { get; set; }
    public int L { get; set; }

    public TypeableHsl() { }

    public static ITypeableHsl FromTypeableHsl(int h, int s, int l) => new TypeableHsl
    {
        H = h, 
        S = s, 
        L = l,
    };
    
    public static ITypeableHsl FromHslScalar(double h, double s, double l) => new TypeableHsl
    {
        H = MathLib.ScaleUnitaryToInt(h, LimitSummary.Maximum),
        S = MathLib.ScaleUnitaryToInt(s, LimitSummary.Maximum),
        L = MathLib.ScaleUnitaryToInt(l, LimitSummary.Maximum)
    };
    
    public static ITypeableHsl FromHslScalar(IHsl hsl) => new TypeableHsl
    {
        H = MathLib.ScaleUnitaryToInt(hsl.H, LimitSummary.Maximum),
        S = MathLib.ScaleUnitaryToInt(hsl.S, LimitSummary.Maximum),
        L = MathLib.ScaleUnitaryToInt(hsl.L, LimitSummary.Maximum)
    };

    /// <summary>
    /// The clone copies the three ints and shares nothing with the original.
    /// </summary>
    public ITypeableHsl Clone() => (TypeableHsl)MemberwiseClone();

    public IHsl ToHslScalar()
    {
        // Double division keeps fractions, e.g. S of 3 with a maximum of 4 gives 0.75 instead of
        // 0.
        double maximum = LimitSummary.Maximum;
        return new Hsl(H / maximum, S / maximum, L / maximum);
    }

    public override string ToString() => TypeableColorConverter.FromTypeableHsl(this).ToString();
}
