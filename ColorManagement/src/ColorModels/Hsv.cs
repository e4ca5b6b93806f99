/*
 * Holds a colour as double H, S and V components and produces its text form through
 * TypeableColorConverter.FromHsv.
 */
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class Hsv : ColorModel, IHsv
{
    public double H { get; set; }
    public double S { get; set; }
    public double V { get; set; }

    public Hsv() { }

    public Hsv(double h, double s, double v)
    {
        H = h;
        S = s;
        V = v;
    }

    public override string ToString() => TypeableColorConverter.FromHsv(this).ToString();
}
