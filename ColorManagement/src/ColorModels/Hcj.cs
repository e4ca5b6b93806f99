/*
 * Holds a colour as three double components H, C and J, set directly or through the constructor.
 */
using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

public class Hcj : ColorModel, IHcj
{
    public double H { get; set; }
    public double C { get; set; }
    public double J { get; set; }
    
    public Hcj() { }

    public Hcj(double h, double c, double j)
    {
        H = h;
        C = c;
        J = j;
    }
}
