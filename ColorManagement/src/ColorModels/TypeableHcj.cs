/*
 * Holds H, C and J as whole numbers on a scale from 0 to LimitSummary.Maximum and converts between
 * that and unit-scaled doubles: MathLib.ScaleUnitaryToInt scales values in, and ToHcjScalar
 * divides by the maximum to bring them back.
 */
using ColorManagement.Conversions;
using Got.Libraries;

namespace ColorManagement.ColorModels;

public class TypeableHcj : ColorModel, ITypeableHcj
{
    public static readonly ITypeableHcj Black = new TypeableHcj();
    /// <summary>
    /// White puts H and J at the maximum and C at zero; Black is all zeros.
    /// </summary>
    public static readonly ITypeableHcj White = FromTypeableHcj(LimitSummary.Maximum, 0, LimitSummary.Maximum);
    
    public int H { get; set; }
    public int C { get; set; }
    public int J { get; set; }

    public TypeableHcj() { }
    
    public static ITypeableHcj FromTypeableHcj(int h, int c, int j) => new TypeableHcj
    {
        H = h, C = c, J = j
    };
    
    public static ITypeableHcj FromHcjScalar(double h, double c, double j) => new TypeableHcj
    {
        H = MathLib.ScaleUnitaryToInt(h, LimitSummary.Maximum),
        C = MathLib.ScaleUnitaryToInt(c, LimitSummary.Maximum),
        J = MathLib.ScaleUnitaryToInt(j, LimitSummary.Maximum)
    };
    
    public static ITypeableHcj FromHcjScalar(IHcj hcj) => new TypeableHcj
    {
        H = MathLib.ScaleUnitaryToInt(hcj.H, LimitSummary.Maximum),
        C = MathLib.ScaleUnitaryToInt(hcj.C, LimitSummary.Maximum),
        J = MathLib.ScaleUnitaryToInt(hcj.J, LimitSummary.Maximum)
    };

    public ITypeableHcj Clone() => (TypeableHcj)MemberwiseClone();
    
    public IHcj ToHcjScalar()
    {
        // Held as a double so that the division below is floating-point; with an int, any
        // component below the maximum would become 0.
        double maximum = LimitSummary.Maximum;
        return new Hcj(H / maximum, C / maximum, J / maximum);
    }
    
    public override string ToString() => TypeableColorConverter.FromTypeableHcj(this).ToString();
}
