/*
 * Holds a colour as three double components L, U and V, with no behaviour of its own.
 */
namespace ColorManagement.ColorModels;

public class Luv : ColorModel, ILuv
{
    public double L { get; set; }
    public double U { get; set; }
    public double V { get; set; }

    public Luv() { }

    public Luv(double l, double u, double v)
    {
        L = l;
        U = u;
        V = v;
    }
}
