/*
 * Holds H, C and L as whole numbers on a scale from 0 to LimitSummary.Maximum;
 * MathLib.ScaleUnitaryToInt scales unit doubles into that range, and ToHclScalar divides by the
 * maximum to return to doubles.
 */
using ColorManagement.Conversions;
using Got.Libraries;

namespace ColorManagement.ColorModels;

public class TypeableHcl : ColorModel, ITypeableHcl
{
    public static readonly ITypeableHcl Black = new TypeableHcl();
    /// <summary>
    /// White puts H and L at the maximum and C at zero; Black is all zeros.
    /// </summary>
    public static readonly ITypeableHcl White = FromTypeableHcl(LimitSummary.Maximum, 0, LimitSummary.Maximum);
    
    public int H { get; set; }
    public int C { get; set; }
    public int L { get; set; }

    public TypeableHcl() { }

    /// <summary>
    /// These factories return the concrete TypeableHcl, which converts implicitly to the
    /// ITypeableHcl used for White.
    /// </summary>
    public static TypeableHcl FromTypeableHcl(int h, int c, int l) => new ()
    {
        H = h, 
        C = c, 
        L = l,
    };
    
    public static TypeableHcl FromHclScalar(double h, double c, double l) => new ()
    {
        H = MathLib.ScaleUnitaryToInt(h, LimitSummary.Maximum),
        C = MathLib.ScaleUnitaryToInt(c, LimitSummary.Maximum),
        L = MathLib.ScaleUnitaryToInt(l, LimitSummary.Maximum)
    };
    
    public static TypeableHcl FromHclScalar(IHcl hcl) => new ()
    {
        H = MathLib.ScaleUnitaryToInt(hcl.H, LimitSummary.Maximum),
        C = MathLib.ScaleUnitaryToInt(hcl.C, LimitSummary.Maximum),
        L = MathLib.ScaleUnitaryToInt(hcl.L, LimitSummary.Maximum)
    };

    public ITypeableHcl Clone() => (TypeableHcl)MemberwiseClone();
    
    public IHcl ToHclScalar()
    {
        // This is double division: with a maximum of 100, L = 50 yields 0.5 rather than the
        // integer result 0.
        double maximum = LimitSummary.Maximum;
        return new Hcl(H / maximum, C / maximum, L / maximum);
    }
    
    public override string ToString() => TypeableColorConverter.FromTypeableHcl(this).ToString();
}
