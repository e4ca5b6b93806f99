/*
 * Holds H, S and V as whole numbers on a scale from 0 to LimitSummary.Maximum;
 * MathLib.ScaleUnitaryToInt scales unit doubles into that range, and ToHsvScalar divides by the
 * maximum to return to doubles.
 */
using ColorManagement.Conversions;
using Got.Libraries;

namespace ColorManagement.ColorModels;

public class TypeableHsv : ColorModel, ITypeableHsv
{
    public static readonly ITypeableHsv Black = new TypeableHsv();
    /// <summary>
    /// White sets H and V to the maximum and S to zero; Black is all zeros.
    /// </summary>
    public static readonly ITypeableHsv White = FromTypeableHsv(LimitSummary.Maximum, 0, LimitSummary.Maximum);
    
    public int H { get; set; }
    public int S { get; set; }
    public int V { get; set; }

    public TypeableHsv() { }

    public static ITypeableHsv FromTypeableHsv(int h, int s, int v) => new TypeableHsv
    {
        H = h, 
        S = s, 
        V = v,
    };
    
    public static ITypeableHsv FromHsvScalar(double h, double s, double v) => new TypeableHsv
    {
        H = MathLib.ScaleUnitaryToInt(h, LimitSummary.Maximum),
        S = MathLib.ScaleUnitaryToInt(s, LimitSummary.Maximum),
        V = MathLib.ScaleUnitaryToInt(v, LimitSummary.Maximum)
    };
    
    public static ITypeableHsv FromHsvScalar(IHsv hsv) => new TypeableHsv
    {
        H = MathLib.ScaleUnitaryToInt(hsv.H, LimitSummary.Maximum),
        S = MathLib.ScaleUnitaryToInt(hsv.S, LimitSummary.Maximum),
        V = MathLib.ScaleUnitaryToInt(hsv.V, LimitSummary.Maximum)
    };

    public ITypeableHsv Clone() => (TypeableHsv)MemberwiseClone();

    public IHsv ToHsvScalar()
    {
        // Double division keeps fractions, e.g. V of 1 with a maximum of 4 gives 0.25 instead of
        // 0.
        double maximum = LimitSummary.Maximum;
        return new Hsv(H / maximum, S / maximum, V / maximum);
    }

    public override string ToString() => TypeableColorConverter.FromTypeableHsv(this).ToString();
}
