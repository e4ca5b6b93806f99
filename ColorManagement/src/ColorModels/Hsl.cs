/*
 * Holds a colour as double H, S and L components and produces its text form through
 * TypeableColorConverter.FromHsl.
 */
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class Hsl : ColorModel, IHsl
{
    public double H { get; set; }
    public double S { get; set; }
    public double L { get; set; }
    
    public Hsl() { }

    public Hsl(double h, double s, double l)
    {
        H = h;
        S = s;
        L = l;
    }

    public override string ToString() => TypeableColorConverter.FromHsl(this).ToString();
}
