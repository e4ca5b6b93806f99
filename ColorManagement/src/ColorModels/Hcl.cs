/*
 * Holds a colour as double H, C and L components; the constructor takes them in h, c, l order, and
 * ToString goes through TypeableColorConverter.FromHcl.
 */
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class Hcl : ColorModel, IHcl
{
    public double L { get; set; }
    public double C { get; set; }
    public double H { get; set; }

    public Hcl() { }

    public Hcl(double h, double c, double l)
    {
        L = l;
        C = c;
        H = h;
    }

    public override string ToString() => TypeableColorConverter.FromHcl(this).ToString();
}
