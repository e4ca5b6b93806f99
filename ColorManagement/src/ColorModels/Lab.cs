/*
 * Holds a colour as three double components L, A and B, with no behaviour of its own.
 */
namespace ColorManagement.ColorModels;

public class Lab : ColorModel, ILab
{
    public double L { get; set; }
    public double A { get; set; }
    public double B { get; set; }

    public Lab() { }

    public Lab(double l, double a, double b)
    {
        L = l;
        A = a;
        B = b;
    }
}
